/*
 * IsAndroid returns true on every platform.
 */
namespace NS_MyGUI
{
    public class CheckPlatform
    {
        static public bool IsAndroid
        {
            get
            {
                return true; // hack for m.e.
            }
        }
    }
}
