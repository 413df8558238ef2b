/*
 * Static array of English words and phrases that MatFilter strips of spaces and blanks out in
 * text; duplicate entries are harmless.
 */
namespace NS_MatFilter.NS_API
{
    public class MatsListEN
    {
        //stringArr
        public static string[] stringArr = {
            
    "ass",
    "ugly",
    "panty",
    "dick",
    "cock",
    "penis",
    "pussy",
    "privet",
    "sex",
    "sexy",
    "seing your boobs",
    "sexual",
    "suk",
    "stupid",
    "dump",
    "dick",
    "deck",
    "dic",
    "fuck",
    "fuck",
    "fool",
    "fuckers",
    "suck",
    "shut up"
};
    }
}
