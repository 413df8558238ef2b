/*
 * A trigger on a plane piece. When the Player enters, it places prefab at the trigger turned 30
 * degrees in yaw from the parent plane, with -30 when Story.nextSroryIndex is even. The new piece
 * is named "Plane" and parented to the grandparent. Four seconds later the old parent is
 * destroyed, unless it is named "plane_prefab", in which case the trigger is reset and can spawn
 * again.
 */
using UnityEngine;
namespace timekiller_FLOOR_0_1{
public class TrigerOpenNext : MonoBehaviour {
	bool destroyImadietly = false;
	public bool InstantiateNewPlane{
		set{
			instantiateNewPlane = value;
		}
	}
	/// <summary>
	/// While true, every trigger destroys its parent each frame unless the parent is named
	/// "plane_prefab".
	/// </summary>
	public static bool destroyStatic = false;
	public bool DestroyImadietly{
		set{
			destroyImadietly = value;
		}
	}
	void Start () {}
	
	bool instantiateNewPlane=true;
	
	float timeBeforeDestroyActivated;
	bool destroy = false;
	bool wasCreatedPrefab = false;
	void Update () {
		
		if(destroyImadietly==true){
			GameObject.Destroy(this.transform.parent.gameObject);
		}

		
		if(TrigerOpenNext.destroyStatic==true){
			if(this.transform.parent.gameObject.name!="plane_prefab")
				GameObject.Destroy(this.transform.parent.gameObject);
		}

		
		
		// Counts from the moment the new plane was spawned in OnTriggerEnter.
		if(destroy==true){
		if(Time.time-timeBeforeDestroyActivated>4){
				if(this.transform.parent.gameObject.name=="plane_prefab"){
					wasCreatedPrefab = false;
					destroy = false;
				}else{
					GameObject.Destroy(this.transform.parent.gameObject);
				}
			}	
		}
		
		
	}
	[SerializeField]
	private GameObject prefab;
	void OnTriggerEnter(Collider other){
		// Set once the player has entered and the next plane is made, so each plane spawns at
		// most once.
		if(wasCreatedPrefab==false){
			if(instantiateNewPlane==true){
				if(other.gameObject.tag=="Player"){
					Debug.Log("other.gameObject.tag == Player  "+other.gameObject.name);
					Transform oldParantTrans = this.transform.parent;
					GameObject newObj = Instantiate(prefab,this.transform.position,Quaternion.identity) as GameObject;
					// Even story index turns the new plane left by 30 degrees; odd turns it right.
					float ang=30;
					if(Story.nextSroryIndex%2==0){
							ang= -30;
					}
					newObj.transform.eulerAngles = new Vector3(oldParantTrans.eulerAngles.x,oldParantTrans.eulerAngles.y+ang,oldParantTrans.eulerAngles.z);
					newObj.name = "Plane";
					newObj.transform.parent = this.transform.parent.parent;
					timeBeforeDestroyActivated = Time.time;
					destroy=true;
					wasCreatedPrefab = true;
				}
			}
		}
	}
	
		
	
	

}
}
