/// <summary>
/// Plain enum of eleven named constants, valued zero to ten in declaration order.
/// </summary>
public enum LE_XML_info
{
    FOUND_ERROR,
    YOU_CAN_P_ON_SITE,
    SOCIAL_NETWORKS,
    FACEBOOK,
    VKONTAKTE,
    BLOG,
    BLOG_LINK,
    YOUTUBE_CHANNEL,
    YOUTUBE_CHANNEL_LINK,
    GET_MORE,
    PLAY
}
