/*
 * Shows two finger hint textures at the left and right screen edges until the player's first
 * touch. Start publishes this instance. Another script must call MyUpdate and MyOnGUI, and
 * MyUpdate destroys the object once CaracterMove reports the first touch.
 */
using UnityEngine;

public class TutControlls : MonoBehaviour
{
	public Texture2D fingerLeft;
	public Texture2D fingerRight;
	
	Rect posFingerLeft;
	Rect posFingerRight;
	float widthProportionFingerLeft;
	
	private static TutControlls instance = null;
	public static TutControlls Instance
	{
		get
		{
			return instance;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		instance = this;
	}
	
	//-------------------------------------------------------------------

	public void MyUpdate()
	{
		if(CaracterMove.Instance.GotFirstTouch == true)
		{
			Destroy(gameObject);
		}
	}
	
	//-------------------------------------------------------------------

	public void MyOnGUI()
	{
		int currTop = NS_AdMobVelvavel.AdsSizeHelper.Banner_HEIGHT_PIXELS;
		int currHigh = Screen.height;
		// The size comes from the shorter screen side minus the banner height. For example,
		// 1280x720 with a 100-pixel banner gives 620, so each finger is 310 wide and 620 tall.
		if(Screen.width < currHigh){currHigh = Screen.width;}
		currHigh -= currTop;

		int currWidth = currHigh / 2;

		posFingerLeft 	= new Rect( 0, 							currTop , 
		                          currWidth	, 				   currWidth * 2);

		posFingerRight  = new Rect( Screen.width - (currWidth), currTop, 
		                          currWidth	, 				   currWidth * 2);
		
		
		
		GUI.DrawTexture(posFingerLeft, 	fingerLeft);
		GUI.DrawTexture(posFingerRight, fingerRight);
	}
}
