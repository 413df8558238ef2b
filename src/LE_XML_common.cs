/// <summary>
/// Text keys shared by several screens; each member name is the key of its text in the
/// localisation XML.
/// </summary>
public enum LE_XML_common
{
    PLAY,
    THIS_IS_CHAT,
    WINGS_SIZE,
    WINGS_ENERGY
}
