/*
 * Same first four names and values (0–3) as DataSendTypes, plus three more valued 4 to 6.
 */
namespace TALVAFEN
{
	public enum TALVAFEN_DataSendTypes
	{
		PLAYER_ANIMATION,
		TREE_CUTTED,
		PLAYER_POS_AND_EULER,
		CHAT_STRING,
		CHAT_STRING_REPLACEMENT,
		WINGS_ON,
		WINGS_OFF
	}
}
