/// <summary>
/// Values shared by the game's GUI plug-ins.
/// </summary>
public static class GlobalGameVars
{
    /// <summary>
    /// Default text height in millimetres; the plug-ins turn it into pixels from the screen dpi.
    /// </summary>
    public static float fontSizeDefaultMM = 4f;

    public static float Get_fontSizeDefaultMM()
    {
        return fontSizeDefaultMM;
    }
}
