namespace NS_VelvavelGUI_1
{
    /// <summary>
    /// Listing of plugins this GUI package depends on; empty slots are unused.
    /// </summary>
    public static class UsingPlugins
    {//UsingPlugins - main control template
     
        public static string[] Names = { "Pixel perfect v1f1", "", ""} ;

    }
}
