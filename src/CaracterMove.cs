/*
 * Moves and turns a first-person player, using the mouse and keyboard on Windows and touch on
 * Android or iPhone. Start caches components, stores the camera's starting euler angles, sets the
 * static instance, picks a platform code and reads the screen DPI. MyUpdate is not a Unity
 * message, so another script must call it; while movement is active it hands off to PCMove or
 * AndroidMove. Both paths turn the body with transform.Rotate, tilt the camera through
 * RotateCameraVerticly and walk through PCandAndroidFinalMoveForward, which shortens each step
 * with a forward raycast and drives footstep audio.
 */
using UnityEngine;

public class CaracterMove : MonoBehaviour
{
	
	/// <summary>
	/// Returns the CaracterMove whose Start ran last, and null before any Start has run.
	/// </summary>
	public static CaracterMove Instance {
		get {
			return instance;
		}
	}
	
	private static CaracterMove instance;
	public FoolSteps footSteps;
	private Vector2 horisontalMovement;
	private bool play_sound_steps = false;
	private float cur_rot_y = 0;
	private bool move_touch_started = false;
	private bool rot_touch_started = false;
	private int move_touch_number = -1;
	private int rot_touch_number = -1;
	/// <summary>
	/// If the forward ray hits a solid collider nearer than this radius, the forward step becomes
	/// zero.
	/// </summary>
	[SerializeField]
	private float playerCollisionRadius = 0.47f;
	public GameObject mainCamera;
	private float rotationSpeedPCandAndroidHorisontal = 200;
	private float rotationSpeedPCandAndroidVertical = 30;
	[SerializeField]
	private int rotateMultiplerVert = 5;
	/// <summary>
	/// Sets both how far the forward ray reaches and the walking speed in units per second when
	/// nothing is in the way.
	/// </summary>
	[SerializeField]
	private float RayLength = 10;
	/// <summary>
	/// Limits in degrees on the pitch summed in rotatedSumm, downward here and upward in
	/// upHorAngleLimiter.
	/// </summary>
	[SerializeField]
	private int downHorAngleLimiter = 15;
	[SerializeField]
	private int upHorAngleLimiter = 25;
	public float rotationDivider = 1;
	private float footstepsPitch = 1.15f;

	[HideInInspector]
	public bool GotFirstTouch = false;
	/// <summary>
	/// Holds 1 on Windows targets and 2 on Android or iPhone; on any other platform it stays 0 and
	/// MyUpdate does nothing.
	/// </summary>
	private int platform;
	private TransformLerp transformLerp;
	
	
	//rotation mult pc
	public static float rotation_multiplerPC = 800;
	
	//android
	public static float rotation_speed_multipler_Android = 1.2f;
	public static float rotation_speed_divider = 0.5f;
	
	private bool bIsActiv = true;
	
	/// <summary>
	/// The camera's euler angles: pitch changes x, and the y value is swapped for the body's yaw
	/// each time the camera rotation is written.
	/// </summary>
	Vector3 starCamRot;
	
	Rigidbody rigidbodyMy;
	Transform transformMy;
	
	WaveSteps waveSteps = new WaveSteps(0.15f,10);
	
	void Start ()
	{
		
		InitBodyRotation();
		
		transformMy = this.transform;
		rigidbodyMy = GetComponent<Rigidbody>();
		// mainCamera must be assigned in the inspector before Start runs.
		starCamRot = mainCamera.transform.eulerAngles;
		instance = this;
		
		transformLerp = GetComponent<TransformLerp>();

		if(Application.platform == RuntimePlatform.WindowsPlayer ||
			Application.platform == RuntimePlatform.WindowsEditor ||
			Application.platform == RuntimePlatform.WindowsWebPlayer){
			platform = 1;
			// Locks the cursor so that the Mouse X and Y axes drive looking.
			Screen.lockCursor = true;
		}else if(Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer){
			platform = 2;
		}
		
		InitDPI();
	}
	/// <summary>
	/// Keeps only the yaw, so local up equals world up and the later Rotate(0, r, 0) calls turn the
	/// body flat.
	/// </summary>
	private void InitBodyRotation(){
		//rotate horisotaly in player direction-----------------------------
		this.transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
		//--------------------------------------------------------------
	}
	
	/// <summary>
	/// Positive input tilts the camera up by subtracting from euler x, and negative input tilts it
	/// down. A step that would cross a limit is dropped, not clamped: with rotatedSumm at 24 and
	/// input 2, 26 is not below 25, so pitch does not change. The rotation is written to
	/// Camera.main, not to mainCamera.
	/// </summary>
	private void RotateCameraVerticly(float inputAxeY){
		
		
		if(inputAxeY>0){
			if(rotatedSumm+inputAxeY<upHorAngleLimiter){
				starCamRot = new Vector3(starCamRot.x-inputAxeY,starCamRot.y,starCamRot.z);
				rotatedSumm+=inputAxeY;
			}
		}
		if(inputAxeY<0){
			if((rotatedSumm-Mathf.Abs(inputAxeY))>-downHorAngleLimiter){
				
				starCamRot = new Vector3(starCamRot.x+Mathf.Abs(inputAxeY),starCamRot.y,starCamRot.z);
				rotatedSumm-=Mathf.Abs(inputAxeY);
			}
		}
		
		Vector3 rotV3 = new Vector3(starCamRot.x,transform.rotation.eulerAngles.y,starCamRot.z);
		
		Camera.main.transform.rotation = Quaternion.Euler(rotV3);
	}
	/// <summary>
	/// Net pitch in degrees since start; positive is up.
	/// </summary>
	private float rotatedSumm = 0;
	RaycastHit RayHiInfo;
	
	public void MyUpdate ()
	{
		if (bIsActiv) {

			if(platform == 1){
				PCMove();
			}else if(platform == 2){
				AndroidMove();
			}
		}
	
	}
	
	public void setPosition (Vector3 position)
	{
		transform.position = position;
	}
	
	public void activateMove ()
	{
		
		bIsActiv = true;
	}
	
	public void disactivateMove ()
	{
		bIsActiv = false;
		
		footSteps.Stop();
	}
	
	public void lookAt (Transform target)
	{
		
		GetComponent<Rigidbody>().transform.LookAt(target);
	}
	
	public void IsActiv (bool _is_activ)
	{
		bIsActiv = _is_activ;
	}
	
	public float position_x ()
	{
		return transform.position.x;
	}
	
	public float position_y ()
	{
		return transform.position.y;
	}
	
	public float position_z ()
	{
		return transform.position.z;
	}
	
	public bool isPlayFootsteps ()
	{
		return play_sound_steps;
	}
	
	/// <summary>
	/// True only when the nearest hit within RayLength is not a trigger; the hit stays in RayHiInfo
	/// for the caller.
	/// </summary>
	bool CastRay(){
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		if (Physics.Raycast(transformMy.position,fwd,out RayHiInfo, RayLength)){

			if(RayHiInfo.collider.isTrigger){
				return false;
			}
			return true;
		}
		
		return false;
	}

	int touchCounterOnlyForMovement = 0;

	
	void PCandAndroidFinalMoveForward(){
		
		// The speed is the distance to the obstacle, so the player slows near walls. A wall 4
		// units away gives 4 units per second, and at 0.4 units (below 0.47) the player stops.
		float finalLenghMoving = RayLength;
		if(CastRay()){
			if(RayHiInfo.distance > playerCollisionRadius){
				finalLenghMoving = RayHiInfo.distance;
			}else{
				finalLenghMoving = 0;
			}
		}
		
		GameManu.mapOpened = false;

		GotFirstTouch = true;
		transform.Translate (
			0,
			0,
			finalLenghMoving * Time.deltaTime);


		footSteps.Play(footstepsPitch);
		play_sound_steps = true;
		waveSteps.ProcessingY(mainCamera.transform);
	}

	private void AndroidMove () {
		// Reset every frame, so only the first still finger on the left half walks the player in
		// that frame.
		touchCounterOnlyForMovement = 0;
		play_sound_steps = false;
		
		foreach (Touch finger in Input.touches) {
			// Fingers on the right half of the screen look around, and fingers on the left half
			// walk.
			if (finger.position.x > (Screen.width / 2)) {
				if (finger.phase == TouchPhase.Moved) {
					GotFirstTouch=true;
					
					float rotation=0;
					
					if (finger.deltaTime != 0) {
						if (finger.deltaPosition.x != 0) {
							// Pixels divided by dpi give inches, and dividing by deltaTime gives a
							// speed. For example, 80 px at 160 dpi over 0.02 s gives 0.5 / 0.02 ×
							// 1.2 = 30 degrees.
							float rotationDelta = finger.deltaPosition.x / dpi;
							rotation = rotationDelta/finger.deltaTime*rotation_speed_multipler_Android;
							transform.Rotate(0,rotation,0);
						}
					}
					
					
					
					float rotationVert=0;
					if (finger.deltaTime != 0) {
						if (finger.deltaPosition.y != 0) {
							float rotationDelta = finger.deltaPosition.y / dpi;
							rotationVert = rotationDelta/finger.deltaTime*rotation_speed_multipler_Android;
							RotateCameraVerticly(rotationVert);
						}
					}
					
				}
			} else {
				
				// A finger held still walks; one that moves, lifts or is cancelled stops the
				// footstep sound.
				if(finger.phase==TouchPhase.Stationary){
					touchCounterOnlyForMovement++;
					if(touchCounterOnlyForMovement==1){
						
						
						PCandAndroidFinalMoveForward();
					}
				}else if(finger.phase == TouchPhase.Ended || finger.phase == TouchPhase.Canceled || finger.phase == TouchPhase.Moved){
					footSteps.Stop();
				}
				
			}
		}
		
	} 
	void PCMove () {
		if (Input.GetAxis ("Mouse X") != 0) {
			GotFirstTouch=true;
			// Scaled by screen width: an axis value of 2 on a screen 1600 pixels wide gives 2 /
			// 1600 × 800 = 1 degree.
			float rotation = (Input.GetAxis ("Mouse X")/Screen.width)*rotation_multiplerPC;
			transform.Rotate (0, rotation, 0);
		}
		
		if (Input.GetAxis ("Mouse Y") != 0) {
			GotFirstTouch=true;
			float rotation = (Input.GetAxis ("Mouse Y")/Screen.height)*rotation_multiplerPC;
			RotateCameraVerticly(rotation);
		}
		
		if (Input.GetKey (KeyCode.W)) {
			PCandAndroidFinalMoveForward();
		} else {

			play_sound_steps = false;
			footSteps.Stop();
		}


	}
	
	private float dpi =160;
	/// <summary>
	/// Screen.dpi is 0 when the device cannot report it, so 160 is used instead.
	/// </summary>
	void InitDPI(){
		dpi = Screen.dpi;
		if(dpi==0){
			dpi = 160;
		}
	}
	
}
