namespace NS_Localizator_5_localLocalizatioExample
{
    /// <summary>
    /// The example's own keys, read from the same language files as every other text.
    /// </summary>
    public class LocalizatorLocalExample
    {
        private static LocalizatorLocalExample instance;

        public static LocalizatorLocalExample I()
        {
            if (instance == null)
            {
                instance = new LocalizatorLocalExample();
            }
            return instance;
        }

        public string String(LE_XML_LocalExample key)
        {
            return NS_Localizator_5.Localizator.I.String(key);
        }
    }
}
