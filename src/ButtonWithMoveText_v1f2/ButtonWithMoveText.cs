/*
 * Draws an IMGUI button whose label scrolls when it is too wide for the rect. Every speed seconds,
 * one letter moves from the front of curentText into removedLetters. Once the text plus a dot
 * fits, the next step puts those letters back. Pressd must be called on each GUI pass, because the
 * timer, the direction and the removed letters persist between calls. Whatever is still too wide
 * is cut from the end and marked with a trailing dot before rightFixedText.
 */
using UnityEngine;

namespace ButtonWithMoveText_v1f2
{

public class ButtonWithMoveText
{
	float lastTime;
	
	int offsetOfText;
	
	float speed;
	
	string originalText = string.Empty;
	string curentText = string.Empty;
	
	enum EnCurentMoveDirection {LEFT_TO_RIGHT, RIGHT_TO_LEFT}
	EnCurentMoveDirection enCurentMoveDirection = EnCurentMoveDirection.RIGHT_TO_LEFT;
	
	string removedLetters = string.Empty;
	Rect buttonRect = new Rect(0,0,0,0);
	string curentFullText = string.Empty; 
	int widthDiference;

	int fontWidthPX;
	/// <summary>
	/// Set the first time the text overflows and never cleared, so scrolling goes on even after
	/// dropped letters make curentText fit.
	/// </summary>
	bool needShift;
	public ButtonWithMoveText(string _textForScroll,float _speed = 1)
	{
		originalText = _textForScroll;
		curentText = _textForScroll;

		speed = _speed;

		string space = " ";

		fontWidthPX = (int) GUI.skin.button.CalcSize(new GUIContent(_textForScroll)).x;
		int spaceWidthPX = (int) GUI.skin.button.CalcSize(new GUIContent(space)).x;

		lastTime = Time.time;
	}

	int TextWidth(string _text)
	{
		return (int) GUI.skin.button.CalcSize(new GUIContent(_text)).x;
	}

	public bool Pressd(Rect buttonRect,string rightFixedText = "")
	{
		widthDiference = (int) (fontWidthPX - buttonRect.width);

		if (TextWidth(curentText+rightFixedText) > buttonRect.width || needShift)
		{
			needShift = true;

			if(Time.time - lastTime > speed)
			{
				switch(enCurentMoveDirection)
				{
					case EnCurentMoveDirection.RIGHT_TO_LEFT:

						// Letters are dropped from the front until the text plus a dot fits, or no
						// letter is left; then the next step restores the full text and the cycle
						// repeats.
						if (curentText.Length > 0 && TextWidth(curentText+"."+rightFixedText) > buttonRect.width )
						{
							removedLetters += curentText[0];
							curentText = curentText.Remove(0,1);	

							lastTime = Time.time;
						}
						else
						{
							enCurentMoveDirection = EnCurentMoveDirection.LEFT_TO_RIGHT;
						}
					break;

					case EnCurentMoveDirection.LEFT_TO_RIGHT:

						curentText = removedLetters+curentText;

						removedLetters = string.Empty;

						enCurentMoveDirection = EnCurentMoveDirection.RIGHT_TO_LEFT;

						lastTime = Time.time;
					break;
				}
			}

			string LastString = string.Empty;
			string curentLast = curentText;

			// Cuts letters from the end one at a time while the shown part plus a dot and
			// rightFixedText is still too wide; LastString becomes the dot once anything was cut.
			for (int i = curentText.Length-1; i>=0; --i)
			{
				if (TextWidth(curentLast+"."+rightFixedText) > buttonRect.width )
				{
					LastString = ".";

					curentLast = curentLast.Remove(i);

					continue; 
				}

				break;
			}
			
			curentFullText = curentLast+LastString+rightFixedText;
		}
		else
		{
			curentFullText = curentText+rightFixedText;
		}

		return GUI.Button(buttonRect,curentFullText);
	}
}

}
