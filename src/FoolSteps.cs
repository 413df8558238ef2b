/*
 * Wraps this object's AudioSource. Play sets the pitch but restarts only when nothing is playing,
 * so calling it every walking frame keeps one sound running; Stop halts it.
 */
using UnityEngine;
 
public class FoolSteps : MonoBehaviour {
	private float footstepsPitch = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Play(float _footstepsPitch){
		footstepsPitch = _footstepsPitch;
		
		GetComponent<AudioSource>().pitch = _footstepsPitch;
		if(GetComponent<AudioSource>().isPlaying==false){
			GetComponent<AudioSource>().Play();
		}
	}
	public void Stop(){
		
		
		GetComponent<AudioSource>().Stop();

	}
	
	public void SetPitch(float curentPitch){
		GetComponent<AudioSource>().pitch = curentPitch;
	}
}
