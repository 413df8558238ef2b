/*
 * Passes Unity's Start, Update and OnGUI on as C# events, so plain classes can run code each
 * frame. EventRootStart fires once, so handlers must subscribe before Root's Start runs. GetObj
 * returns null until then.
 */
using UnityEngine;

public class Root : MonoBehaviour {
	private const string rootName = "[ROOT]";
	private static Root instance;
	public static Root Instance {
		get {
			return instance;
		}
	}
	
	void Awake(){
		// Set here, so other scripts can subscribe through Instance in their own Awake or Start.
		instance = this;
	}
	
	
	public delegate void DelegateEmpty();
	public event DelegateEmpty EventRootUpdate;
	public event DelegateEmpty EventRootOnGUI;
	public event DelegateEmpty EventRootStart;
	
	private GameObject gameObjRoot;
	private bool wasInit = false;
	
	void Start () {
		gameObjRoot = this.gameObject;
		if(EventRootStart!=null){
			EventRootStart();
		}
	}
	
	public GameObject GetObj{
		get{
			return gameObjRoot;
		}
	}

	void Update () {
		if(EventRootUpdate!=null){
			EventRootUpdate();
		}
	}
	
	void OnGUI(){
		if(EventRootOnGUI!=null){
			EventRootOnGUI();
		}
	}
}
