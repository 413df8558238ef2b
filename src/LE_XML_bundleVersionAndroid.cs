/// <summary>
/// Text keys of the version check screen; each member name is the key of its text in the
/// localisation XML.
/// </summary>
public enum LE_XML_bundleVersionAndroid
{
    CHECKING_FOR_UPDATES,
    PLAY,
    UPDATE,
    FAILED_CHECK_FOR_UPDATES,
    YOU_HAVE_LATEST_VERSION,
    YOU_HAVE_OLD_VERSION_PLEASE_UPDATE
}
