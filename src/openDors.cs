using UnityEngine;

public class openDors : MonoBehaviour {

	/// < door1 - array of doors
	public GameObject[] door1;
	
	/// <summary>
	/// Set by initLevel through CloseDoors; Update acts on it once every door is inactive.
	/// </summary>
	private bool close = false;

	// Use this for initialization
	void Start () {
		OpenAllDors();
	}
	
	// Update is called once per frame
	void Update () {
		// door1 needs at least 12 entries; after one pass some doors are active, so this block
		// runs only once per room.
		if (close && !door1[0].active && !door1[1].active && !door1[2].active && !door1[3].active && !door1[4].active && !door1[5].active && !door1[6].active && !door1[7].active && !door1[8].active && !door1[9].active && !door1[10].active && !door1[11].active)
		{
			// Each group of three doors (0-2, 3-5, 6-8, 9-11) is made active and then one of them,
			// chosen at random, is made inactive again.
			int openedDorsNumber = Random.Range(0, 3);
			door1[0].active = true;
			door1[1].active = true;
			door1[2].active = true;
			door1[openedDorsNumber].active = false;
			openedDorsNumber = Random.Range(3, 6);
			door1[3].active = true;
			door1[4].active = true;
			door1[5].active = true;
			door1[openedDorsNumber].active = false;
			openedDorsNumber = Random.Range(6, 9);
			door1[6].active = true;
			door1[7].active = true;
			door1[8].active = true;
			door1[openedDorsNumber].active = false;
			openedDorsNumber = Random.Range(9, 12);
			door1[9].active = true;
			door1[10].active = true;
			door1[11].active = true;
			door1[openedDorsNumber].active = false;

		}
		
	}

	/// <summary>
	/// Marks the doors to be closed, leaving one open in each group.
	/// </summary>
	public void CloseDoors()
	{
		close = true;
	}

	/// <summary>
	/// Runs in Start, so doors start inactive and the all-inactive check in Update can pass.
	/// </summary>
	void OpenAllDors()
	{
		for(int i = 0; i < 12; i++)
		{
			door1[i].active = false;
		}
	}
}
