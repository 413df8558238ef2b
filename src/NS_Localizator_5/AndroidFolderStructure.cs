namespace NS_Localizator_5
{
    /// <summary>
    /// The languages the game ships texts for; each has one XML file under
    /// Resources/Localization named after the member.
    /// </summary>
    public class AndroidFolderStructure
    {
        public enum EN_LocalizationsNamesInInglshFILLD_BY_HANDS
        {
            EN,
            RU
        }
    }
}
