/// <summary>
/// Three constants; SOCIAL_NETWORKS is 0 here but 2 in LE_XML_info, so values differ.
/// </summary>
public enum LE_XML_socialNetworks
{
    SOCIAL_NETWORKS,
    FACEBOOK,
    VKONTAKTE
}
