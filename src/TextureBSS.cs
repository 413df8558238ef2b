/*
 * Scales an image to cover the whole screen while keeping its aspect ratio, anchored at the
 * top-left corner. Init must run before GUIDraw so the scaled size exists, and a null image skips
 * both.
 */
using UnityEngine;
using NS_AdMobVelvavel;

[System.Serializable]
public class TextureBSS
{
	public Texture2D image;
	int startWidth;
	int startHeight;
	int newWidth;
	int newHeight;

	public void Init()
	{
		CalckWidthAndHeightDependingFromScreenDimention();
	}

	public void GUIDraw()
	{
		if(image == null) 
			return;

		GUI.DrawTexture( new Rect( 0, 0, newWidth, newHeight), image);
	}

	void CalckWidthAndHeightDependingFromScreenDimention()
	{
		if (image == null)
			return;

		startWidth = image.width;
		startHeight = image.height;
		newWidth = Screen.width;
		newHeight = HeightFromWidth(newWidth);
		// The image is fitted to the screen width first, and to the height if that leaves it too
		// short. Example: a 1000x500 image on an 800x600 screen gives 800x400, then 1200x600.
		if(newHeight < Screen.height)
		{
			newHeight = Screen.height;
			newWidth = WidthFromHeight(newHeight);
		}
	}

	int WidthFromHeight( int _newHeight )
	{
		float ratio = (float)startWidth / (float)startHeight;
		float newWidthF = ratio * _newHeight;
		int newWidthI = (int) newWidthF;
		
		return newWidthI;
	}

	int HeightFromWidth( int _newWidth )
	{
		float ratio = (float)startHeight / (float)startWidth;
		float newHeigthF = ratio * _newWidth;
		int newHeigthI = (int)newHeigthF;

		return newHeigthI;
	}
}
