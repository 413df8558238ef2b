/*
 * Exposes one constant version number both as an int and as a decimal string.
 */
namespace NS_VelvavelGUI_1
{
    static public class Versioning
    {
        public const int VersionInt = 1;

        public static string GetVersionString()
        {
            return VersionInt + string.Empty;
        }

        public static int GetVersionInt()
        {
            return VersionInt;
        }
    }
}
