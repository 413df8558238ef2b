/*
 * Single-member enum in its own namespace; LOCAL_EXAMPLE has the value zero.
 */
namespace NS_Localizator_5_localLocalizatioExample
{
    public enum LE_XML_LocalExample
    {
        LOCAL_EXAMPLE
    }
}
