namespace NS_MyGUI
{
    /// <summary>
    /// Platform check used by the GUI helpers.
    /// </summary>
    public class CheckPlatform
    {
        static public bool IsAndroid
        {
            get
            {
                bool res = false;

                // Always returns true, on every platform.
                res = true; // hack for m.e.

                return res;
            }
        }
    }
}
