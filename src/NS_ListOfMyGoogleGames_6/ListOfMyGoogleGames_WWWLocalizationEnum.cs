/*
 * Language codes sent to the hosting script, posted as their ToString names.
 */
namespace NS_ListOfMyGoogleGames_6
{
	public class ListOfMyGoogleGames_WWWLocalizationEnum 
	{
		public enum EnumMain
		{
			EN,
			RU
		}
	}
}
