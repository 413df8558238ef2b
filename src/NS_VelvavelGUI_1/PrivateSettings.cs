/*
 * Const strings, so code that references them compiles the values in directly.
 */
namespace NS_VelvavelGUI_1
{
    public static class PrivateSettings {
        public const string PluginName = "VelvavelGUI";
        public const string NamespaceName = "NS_VelvavelGUI";
    }
}
