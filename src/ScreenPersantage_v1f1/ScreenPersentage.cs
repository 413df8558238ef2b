/*
 * Sizes the GUI against the shorter screen side, where 1 percent is that side divided by 100. The
 * values are computed once in the static constructor, so a later change of resolution or
 * orientation is not picked up. For a 1080-pixel side, 1 percent is 10.8 px, and the 6 percent
 * default font becomes (int)64.8 = 64 px.
 */
using UnityEngine;
namespace ScreenPersantage_v1f1 {
public static class ScreenPersentage {
	//-----------------------PUBLIC GET SET-----------------
	public static int DefaultFontSizePX {
		get {
			return defaultFontSizePX;
		}
	}
	//-----------------------PUBLIC-----------------
	public static int PersentToPX(float _persents){
		// Truncates toward zero; PersentToPX_f keeps the fraction.
		return (int)(_persents*persentToPixelProportion);
	}
	public static float PersentToPX_f(float _persents){
		return _persents*persentToPixelProportion; 
	}
	public static void AdaptFontSize(){
		SetFontSizePX(defaultFontSizePX);
	}
	public static void SetFontSizePX(int _sizePX){
		GUI.skin.label.fontSize = _sizePX;
		GUI.skin.box.fontSize= _sizePX;
		GUI.skin.button.fontSize= _sizePX;
		GUI.skin.textField.fontSize= _sizePX;
		GUI.skin.textArea.fontSize= _sizePX;
	}
	//-----------------------PRIVATE-----------------
	private static int screenSizePX;
	private static float persentToPixelProportion;
	private static int defaultFontSizePX;

	static ScreenPersentage (){
		InitScreenSize();
		InitPersentToPixelProportion();
		InitDefaultFontSize();
	}
	
	private static void InitScreenSize(){
		screenSizePX = Screen.height;
		
		if(Screen.width<screenSizePX){
			screenSizePX = Screen.width;
		}
	}
	
	private static void InitPersentToPixelProportion(){
		persentToPixelProportion = screenSizePX /100f;
	}
	
	private static void InitDefaultFontSize(){
		defaultFontSizePX =  PersentToPX( Settings.FontSizeDefault_PERSENTS);
	}
}
}
