namespace NS_VelvavelGUI_1
{
    /// <summary>
    /// Listing of global scripts this GUI package depends on; empty slots are unused.
    /// </summary>
    public static class UsingGlobalScripts
    {//UsingGlobalScripts - main control template

     //main
        public static string[] Names = { "GlobalGameVars", "", ""};

    }
}
