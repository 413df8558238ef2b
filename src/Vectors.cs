/*
 * Provides immediate-mode GUI helpers. An image button detects presses by polling the mouse
 * against the rectangle it last drew. MLMyGUI supplies static helpers that swap and restore the
 * GUI font, label size and color, draw tinted or skinned elements, center text or textures in a
 * rectangle, and test whether the mouse is inside a rectangle in GUI coordinates. The button's
 * press checks only mean something after Draw has set realPos. Each SetAndRemember method has a
 * single saved slot, so it should be paired with its Reset before the same setting is changed
 * again.
 */
using UnityEngine;
using System;

/// <summary>
/// A button whose look comes from imgNormal and imgHover. Its screen place is position plus the
/// offset passed to Draw.
/// </summary>
[System.Serializable]
public class MLButtonImagePublic
{
	public Texture2D imgNormal;
	public Texture2D imgHover;
	public Vector2I position;

	GUIStyle style;
	bool inited = false;
	Rect realPos;
	/// <summary>
	/// A latch that Pressd sets on the press frame and clears on mouse release, so each click
	/// reports true only once.
	/// </summary>
	bool pressd = false;
	/// <summary>
	/// A separate latch used only by PressdInUnityScroll, so the two press checks don't block each
	/// other.
	/// </summary>
	bool pressdInUnityScroll = false;
	
	public	bool   Pressd()	
	{ 	
		// Returns true only on the frame the left button goes down inside realPos. While latched
		// it ignores the mouse until the button is released, and then it can fire again.
		bool pressdBuf = false;

		if(pressd == true)
		{
			if(Input.GetMouseButtonUp(0)==true)
			{pressd = false;}
		}
		else
		{
			if(MLMyGUI.MouseInRect(realPos)==true)
			{
				if(Input.GetMouseButtonDown(0)==true)
				{
					pressdBuf = true;
					pressd = true;
				}
			}
		}
		
		return pressdBuf;	
	}

	//---------------------------------------

	public bool PressdInUnityScroll( Vector2 _scrollPos )
	{
		// Like Pressd, but it uses GetMouseButton. It therefore fires on the first polled frame
		// the button is held inside the rect, even if the press started elsewhere, and unlatches
		// once the button is up.
		bool pressdBuf = false;
		
		if(pressdInUnityScroll == true)
		{
			if(Input.GetMouseButton(0)==false)
			{pressdInUnityScroll = false;}
		}
		else
		{
			// Shifts the rect up by the scroll offset so the hit test matches where the button
			// appears in a scrolled view. For example, a realPos y of 500 with a scroll y of 200
			// is tested at 300.
			Rect rctScrolledReal = new Rect(realPos.x, realPos.y - _scrollPos.y, realPos.width, realPos.height);
			if(MLMyGUI.MouseInRect(rctScrolledReal)==true)
			{
				if(Input.GetMouseButton(0)==true)
				{
					pressdBuf = true;
					pressdInUnityScroll = true;
				}
			}
		}
		
		return pressdBuf;	
	}

	//---------------------------------------

	public bool MouseOver
	{get
	 {
			bool mouseOver= false;
			// Uses realPos from the most recent Draw, so the result reflects last pass's layout.
			if(MLMyGUI.MouseInRect(realPos)==true)
			{
				mouseOver = true;
			}

			return mouseOver;
		}}

	//---------------------------------------

	public bool   Draw(Vector2 _relativPos)
	{
		int iPosX = (int)_relativPos.x;
		int iPosY = (int)_relativPos.y;

		// The style is built once on the first Draw, so later changes to imgNormal or imgHover
		// don't reach it.
		if( inited == false )
		{
			style = MLMyGUI.CreateStyleForButton(imgNormal, imgHover );	
			inited = true;
		}
		
		// The size comes from imgNormal, which must be assigned before drawing. The GUI.Button
		// result is not used; Pressd does the press detection.
		realPos = new Rect(position.x + iPosX, position.y + iPosY, imgNormal.width, imgNormal.height);
		if( GUI.Button( realPos, string.Empty, style ) )
		{
		}

		return true;
	}

}

public class MLMyGUI
{
	public struct Vector2Int
	{
		public int x;
		public int y;
		
		public Vector2Int(int _x, int _y)
		{
			x = _x;
			y = _y;
		}
	}

	//---------------------------------------

	static int savedTextSize;
	static Color savedColor;
	static Color savedColorBeforeTransparensy;

	static Font savedFont;

	/// <summary>
	/// Stores the skin's current font before replacing it; ResetToSavedValuesFont puts it back.
	/// </summary>
	public static void SetAndRememberFont(Font _font)
	{
		savedFont = GUI.skin.font;
		GUI.skin.font = _font;
	}
	//---------------------------------------
	public static void ResetToSavedValuesFont()
	{
		GUI.skin.font = savedFont;
	}

	//---------------------------------------
	
	public static void SetAndRememberLableTextSize(int _textSize)
	{
		savedTextSize = GUI.skin.label.fontSize;
		GUI.skin.label.fontSize = _textSize;
	}
	//---------------------------------------
	public static void ResetToSavedValuesLableTextSize()
	{
		GUI.skin.label.fontSize = savedTextSize;
	}

	//--------------------------------------------------------
	
	public static void SetAndRememberGuiColor(Color _color)
	{
		savedColor = GUI.color;
		GUI.color = _color;
	}
	//---------------------------------------
	public static void ResetToSavedValuesLGuiColor()
	{
		GUI.color = savedColor;
	}
	
	//--------------------------------------------------------
	public static void SetAndRememberTransparensy(float _transparencyPower)
	{
		// Replaces any current tint with white at the given alpha, so 0.5 draws at half opacity
		// whatever color was set before.
		savedColorBeforeTransparensy = GUI.color;
		GUI.color = new Color(1, 1, 1, _transparencyPower);
	}

	//---------------------------------------
	public static void ResetToSavedValuesTransparency()
	{
		GUI.color = savedColorBeforeTransparensy;
	}
	
	//--------------------------------------------------------
	
	public static bool ButtonSkined(Rect _recct, GUISkin _skin, string _butText = "")
	{
		// Swaps in the skin only for this one button and restores the previous skin before
		// returning.
		GUISkin prewSkin = GUI.skin;
		GUI.skin = _skin;
		bool bPresed = GUI.Button(_recct, _butText);
		GUI.skin = prewSkin;
		
		return bPresed;
	}
	//--------------------------------------------------------

	public static bool ButtonEmpty(Rect _recct, string _butText = "")
	{
		// A fresh GUIStyle has no background set, so only the text is drawn while the rect still
		// takes clicks.
		GUIStyle emptyStyle = new GUIStyle();
		return		GUI.Button(_recct, _butText, emptyStyle);
	}

	//--------------------------------------------------------

	public static void DrawTextureTransparent(Rect _rect, Texture2D _texture, float _transparencyPower)
	{
		Color prewGuiColor = GUI.color;
		GUI.color = new Color(1, 1, 1, _transparencyPower);
		GUI.DrawTexture(_rect, _texture);
		GUI.color = prewGuiColor;
	}

	//--------------------------------------------------------

	public static Vector3 MousePosTextureRelativ
	{
		get
		{
			// Input.mousePosition counts y from the bottom and GUI counts it from the top, so y is
			// flipped. On a 600-high screen, mouse y 100 becomes 500.
			return new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0);
		}
	}
	
	//--------------------------------------------------------
	
	public static void LableColored(Rect _rect, string _text, Color _color, int _iTextSize = 0)
	{
		// Passing 0 keeps the label's current font size.
		if(_iTextSize == 0)
		{
			_iTextSize = GUI.skin.label.fontSize;
		}

		Color prew = GUI.color;
		int prevFontSize = GUI.skin.label.fontSize;
		GUI.skin.label.fontSize = _iTextSize;
		GUI.color = _color;
		GUI.Label(_rect, _text);
		// Restores the size and color in the reverse order they were set, leaving the skin as it
		// was found.
		GUI.skin.label.fontSize = prevFontSize;
		GUI.color = prew;
	}
	
	//--------------------------------------------------------
	
	public static GUIStyle CreateStyleForButton(Texture2D _txNormal, Texture2D _txHover )
	{
		GUIStyle style = new GUIStyle(); 
		style.normal.background = _txNormal; 
		style.hover.background = _txHover; 
		style.active.background = _txHover; 
		return style;
	}

	//---------------------------------------------------------------------------------------

	static public Rect CalckTextCentralPosRelativToRect( string _sText, Rect _rRelativRect )
	{
		GUIContent content = new GUIContent( _sText );
		Vector2 textSize = GUI.skin.label.CalcSize(content);
		// Centers the text's measured size on the rect. For example, a rect at x 100 with width
		// 200 and a text width of 50 gives x 175.
		Rect outPutRect = new Rect( _rRelativRect.x + _rRelativRect.width/2 - textSize.x/2,
		                            _rRelativRect.y + _rRelativRect.height/2 - textSize.y/2,
		                            textSize.x, textSize.y);

		return outPutRect; 
	}
	
	//---------------------------------------------------------------------------------------

	static public Rect CalckTextCentralPosRelativToRectY( string _sText, Rect _rRelativRect, int _iPosX )
	{
		GUIContent content = new GUIContent( _sText );
		Vector2 textSize = GUI.skin.label.CalcSize(content);
		Rect outPutRect = new Rect( _iPosX,
		                            _rRelativRect.y + _rRelativRect.height/2 - textSize.y/2,
		                            textSize.x, textSize.y);

		return outPutRect; 
	}

	//---------------------------------------------------------------------------------------
	
	static public Rect CalckTextureCentralPosRelativToRectY( Texture2D _tx, Rect _rRelativRect, int _iOffsetX )
	{
		// Only the vertical position is centered; x is the rect's x plus the offset. _tx.height/2
		// is integer division, so an odd height drops half a pixel.
		Rect outPutRect = new Rect( _rRelativRect.x + _iOffsetX,
		                            _rRelativRect.y + _rRelativRect.height/2 - _tx.height/2,
		                            _tx.width, _tx.height);
		
		return outPutRect; 
	}

	
	//---------------------------------------------------------------------------------------
	
	static public Vector2 CalcTextSizeInLabe( string _text )
	{
		GUIContent content = new GUIContent( _text );
		Vector2 textSize = GUI.skin.label.CalcSize(content);
		return textSize; 
	}


	//---------------------------------------------------------------------------------------

	static public bool MouseInRect(Rect _rect)
	{
		// The comparisons are strict, so a point exactly on any edge counts as outside.
		if(MLMyGUI.MousePosTextureRelativ.x > _rect.x)
		{
			if(MLMyGUI.MousePosTextureRelativ.y > _rect.y)
			{
				if(MLMyGUI.MousePosTextureRelativ.x < (_rect.x + _rect.width))
				{
					if(MLMyGUI.MousePosTextureRelativ.y < (_rect.y + _rect.height))
					{
						return true;
					}
				}
			}
		}

		return false;
	}
}
