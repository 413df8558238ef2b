/*
 * Four message kinds numbered zero to three in declaration order.
 */
namespace PhotonForAndroid
{
	public enum DataSendTypes
	{
		PLAYER_ANIMATION,
		TREE_CUTTED,
		PLAYER_POS_AND_EULER,
		CHAT_STRING
	}
}
