/*
 * AntichitNames works out one length limit for player names in its static constructor. It takes
 * the longest EN or RU female or male first name and adds room for a five-character suffix. Each
 * array entry is expected to look like "name@description", and only the part before '@' is
 * measured. ContainsAnyOfAllNAmes does a substring search against the same four arrays.
 * EnterNameBase is a lazily created singleton MonoBehaviour that carries a NameWasEntered flag.
 */
using UnityEngine;

public class AntichitNames{
	static AntichitNames(){
		CalcMaxNameLength();
	}


	private static int maxNameLength;
	
	
	
	/// <summary>
	/// Starts from the longest base name, then adds one for '@', three for the id and one for '.'.
	/// For example, a longest name of 8 characters gives 8 + 1 + 3 + 1 = 13.
	/// </summary>
	private static void CalcMaxNameLength(){
		CalcLongestBaseNameLength();

		maxNameLength ++;	//	'@'
		maxNameLength +=3;	//	'unique id length'
		maxNameLength ++;	//	'.'
		
	}
	
	
	
	
	
	private static void CalcLongestBaseNameLength(){
		foreach (string name in EN_NamesArray.GetFemaleNamesFirst()){
			ChooseMaxValueAndApply(name);
		}
		
		foreach (string name in EN_NamesArray.GetMaleNamesFirst()){
			ChooseMaxValueAndApply(name);
		}
		
		
		foreach (string name in RU_NamesArray.GetFemaleNamesFirst()){
			ChooseMaxValueAndApply(name);
		}
		
		foreach (string name in RU_NamesArray.GetMaleNamesFirst()){
			ChooseMaxValueAndApply(name);
		}
	}
	
	/// <summary>
	/// Keeps a running maximum in maxNameLength, so the order in which the arrays are walked does
	/// not matter.
	/// </summary>
	private static void ChooseMaxValueAndApply(string _nameWithDescriptionLenght){
		int nameLength = SplitNameFromDescription(_nameWithDescriptionLenght).Length;
		if (nameLength > maxNameLength){
			maxNameLength = nameLength;
		}
	}
	
	
	
	
	

	
	
	
	/// <summary>
	/// Expects exactly one '@' and logs an error on any other count, but still returns something.
	/// With no '@' it returns the whole string, and with several it returns the text before the
	/// first one.
	/// </summary>
	private static string SplitNameFromDescription(string _inString){
		string[] splitedNameArr = _inString.Split('@');
		if (splitedNameArr.Length != 2){
			Debug.LogError("Velvavel: splitedAnmeArr.Length != 2");
		}
		return splitedNameArr[0];
	}
	
	/// <summary>
	/// Matches whole array entries, not entries split at '@', anywhere inside the text. It stops at
	/// the first hit, checking EN female, EN male, RU female and then RU male.
	/// </summary>
	private static bool ContainsAnyOfAllNAmes(string _checkString){
		foreach (string name in EN_NamesArray.GetFemaleNamesFirst()){
			if (_checkString.Contains(name)){
				return true;
			}
		}
		foreach (string name in EN_NamesArray.GetMaleNamesFirst()){
			if (_checkString.Contains(name)){
				return true;
			}
		}
		foreach (string name in RU_NamesArray.GetFemaleNamesFirst()){
			if (_checkString.Contains(name)){
				return true;
			}
		}
		foreach (string name in RU_NamesArray.GetMaleNamesFirst()){
			if (_checkString.Contains(name)){
				return true;
			}
		}


		return false;
	}
	
	
}



public class EnterNameBase : MonoBehaviour {
	[HideInInspector]
	public bool NameWasEntered;
	
	private static EnterNameBase instance = null;


	/// <summary>
	/// The first call creates a GameObject that hosts the component, and every later call returns
	/// that same component.
	/// </summary>
	public static EnterNameBase Instance (){
		if (instance == null){
			GameObject go = new GameObject ("EnterNameBase instance");
			instance = go.AddComponent<EnterNameBase>();
		}
		return instance;
	}
	
	
	
	
	
	//	MonoBehaviour
	
	
	void Start () {
		
	}
	
	
	
	void Update () {
		
	}
}
