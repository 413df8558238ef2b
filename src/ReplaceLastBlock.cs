/*
 * Polls each frame for the block that initLevel names finalBlockName, swaps its block_cube child
 * for two scene objects found by name, then removes itself.
 */
using UnityEngine;

public class ReplaceLastBlock : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// GameObject.Find returns null until initLevel has built the level and named a block, so
		// the swap is retried every frame.
		GameObject findedFinalBlock = GameObject.Find(initLevel.finalBlockName);
		
		if(findedFinalBlock != null)
		{
			Transform childCube  = findedFinalBlock.transform.FindChild("block_cube");
			if(childCube == null)
			{
				Debug.LogError("Error");
			}
			else
			{
				// Destroy simple block
				Destroy(childCube.gameObject);
			}
			
			/// Paste finish block		
			GameObject FinishBlock  = GameObject.Find("finish_labyrinth_1");
			if(FinishBlock == null)
			{
				Debug.LogError("Error");
			}
			else
			{
				// Parenting first makes the local position and angles below relative to the final
				// block.
				FinishBlock.transform.parent = findedFinalBlock.transform;
				FinishBlock.transform.localPosition = new Vector3(0f, -5.777235f, 0f);
				FinishBlock.transform.localEulerAngles = new Vector3(270f, 266.788f, 0f);
			}
			
			/// Paste mine block	
			GameObject mineBLock  = GameObject.Find("tr_labirinf_finish");
			if(mineBLock == null)
			{
				Debug.LogError("Error");
			}
			else
			{
				mineBLock.transform.parent = findedFinalBlock.transform;
				mineBLock.transform.localPosition = new Vector3(0.02435303f, 0f, -17.22156f);
				mineBLock.transform.localEulerAngles = new Vector3(0f, 269.2586f, 0f);
				mineBLock.transform.localScale = new Vector3(0.6030886f, 1.910048f, 34.70979f);
			}
			// Destroying only this component, not its GameObject, stops Update from repeating the
			// swap.
			Destroy(this);
		}
	}
}
