namespace NS_AdMobVelvavel
{
    /// <summary>
    /// The ad banner strip at the top of the screen, which the GUI keeps clear.
    /// </summary>
    public static class AdsSizeHelper
    {
        /// <summary>
        /// A standard banner is 50 dp high.
        /// </summary>
        public const int Banner_HEIGHT_DP = 50;

        public static int Banner_HEIGHT_PIXELS
        {
            get
            {
                return (int)(Banner_HEIGHT_DP * DisplayMetrics_v1.DisplayMetrics.density);
            }
        }
    }
}
