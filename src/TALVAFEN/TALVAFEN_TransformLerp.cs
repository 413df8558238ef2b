namespace TALVAFEN
{
    /// <summary>
    /// Smoothing settings kept on the player controller; the controller only creates it, and the
    /// remote players are moved by TALVAFEN_NetworkDataHendler.
    /// </summary>
    public class TALVAFEN_TransformLerp
    {
    }
}
