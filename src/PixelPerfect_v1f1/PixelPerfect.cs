/*
 * Converts millimetres to screen pixels from the DPI plus a user offset stored in PlayerPrefs. The
 * static constructor reads the DPI, loads the offset, then computes dotPerMillimeter. Setting
 * ScaleOfGUI saves the value and computes it again. The font helpers write one pixel size into the
 * label, box, button, textField and textArea styles of GUI.skin, so they belong inside OnGUI.
 */
using UnityEngine;
namespace PixelPerfect_v1f1 {
public static class PixelPerfect {
	//----------------------PFUBLIC GET SET-------------------------
	public static float CurentComputerDpi{
		get{
			return curentComputerDpi;
		}
	}
	/// <summary>
	/// The scale is added to the DPI, not multiplied: 160 dpi with a scale of 20 gives 180 / 25.4 ≈
	/// 7.09 px per mm.
	/// </summary>
	public static float ScaleOfGUI{
		get{
			return scaleOfGUI;
		}
		set{
			scaleOfGUI = value;
			SaveScaleOfGUI();
			RecalculateProportions();
		}
	}
	//----------------------PFUBLIC-------------------------
	public static int MMtoPX(float _millimeters){
		// Truncates toward zero: 10 mm at 160 dpi is 62.99 px, which becomes 62.
		int pixels = (int)(_millimeters*dotPerMillimeter);
		return pixels;
	}
	public static float PXtoMM(float _pixels){
		float millimeters = _pixels/dotPerMillimeter;
		return millimeters;
	}
	public static Rect RectMMtoPX(float xMM,float yMM,float widthMM,float heightMM){
		return new Rect(MMtoPX(xMM),MMtoPX(yMM),MMtoPX(widthMM),MMtoPX(heightMM));
	}
	public static void AdaptFontSize(){
		SetFontSizePX(MMtoPX(Settings.DefaultFontSizeMillimeters));
	}
	public static void SetFontSizeMM(float _sizeMM){
		SetFontSizePX(MMtoPX(_sizeMM));
	}
	public static void SetFontSizePX(int _sizePX){
		GUI.skin.label.fontSize = _sizePX;
		GUI.skin.box.fontSize= _sizePX;
		GUI.skin.button.fontSize= _sizePX;
		GUI.skin.textField.fontSize= _sizePX;
		GUI.skin.textArea.fontSize= _sizePX;
	}
	//----------------------PRIVATE-------------------------
	private static float curentComputerDpi = 00;
	private static float scaleOfGUI = 0;
	private static string PLAYER_PREFS_scaleOfGUI = Settings.PlayerPrefsSaveSuffix+"_scaleOfGUI";
	public static bool FailedToGetDpi = false;
	static PixelPerfect (){
		InitDPI();
		InitFromPlayerprefsScaleOfGUI();
		RecalculateProportions();
	}
	private static void InitDPI(){
		curentComputerDpi = Screen.dpi;
		// When Screen.dpi reports 0, the Settings fallback is used and FailedToGetDpi is set.
		if(curentComputerDpi==0){
			curentComputerDpi = Settings.DpiForPCPlatformAndIfCouldNotGet;
			FailedToGetDpi = true;
		}
	}
	private static float dotPerMillimeter=0;
	private static void  RecalculateProportions(){
		float millimetersPerInch = 25.400051f;
		dotPerMillimeter = (curentComputerDpi+scaleOfGUI)/millimetersPerInch;
	}
	private static void SaveScaleOfGUI(){
		PlayerPrefs.SetFloat(PLAYER_PREFS_scaleOfGUI,scaleOfGUI);
	}
	private static void InitFromPlayerprefsScaleOfGUI(){
		scaleOfGUI = PlayerPrefs.GetFloat(PLAYER_PREFS_scaleOfGUI,0);
	}
}
}////namespacee
