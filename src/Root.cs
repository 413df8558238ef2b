using UnityEngine;

/// <summary>
/// Rebroadcasts Update, OnGUI and Start to subscribers.
/// </summary>
public class Root : MonoBehaviour {
	private const string rotName = "[ROOT]";
	private static Root instance;
	public static Root Instance {
		get {
			return instance;
		}
	}
	
	void Awake(){
		
	}
	
	
	public delegate void DelegateEmpty();
	public event DelegateEmpty EventRootUpdate;
	public event DelegateEmpty EventRootOnGUI;
	public event DelegateEmpty EventRootStart;
	
	private GameObject gameObjRoot;
	private bool wasInit = false;
	
	void Start () {
		// Instance is null until Start runs, so other scripts' Awake cannot use it.
		instance = this;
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
