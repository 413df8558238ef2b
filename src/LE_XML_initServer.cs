/// <summary>
/// Three constants, PAUSE through CONNECT_FAILED, valued zero to two in order.
/// </summary>
public enum LE_XML_initServer
{
    PAUSE,
    CONNECTING,
    CONNECT_FAILED
}
