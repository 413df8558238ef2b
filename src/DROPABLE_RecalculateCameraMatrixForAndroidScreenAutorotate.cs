/*
 * Rebuilds the camera's projection matrix when the screen orientation changes. FixedUpdate
 * rebuilds at once, then keeps checking until Screen.width and Screen.height match the new
 * orientation (wider for landscape, taller for portrait). It rebuilds a second time then, covering
 * the case where the reported size still matched the old orientation.
 */
using UnityEngine;
public class DROPABLE_RecalculateCameraMatrixForAndroidScreenAutorotate : MonoBehaviour {
	private Camera cam;
	private Matrix4x4 matrix = new Matrix4x4 ();
	private ScreenOrientation lastScreenOrientation;
	private bool startCheckingCorectResolutionAndOrientation = false;
	void Start () {
		cam = this.GetComponent<Camera>();
		RecalculateMatrix();
		lastScreenOrientation = Screen.orientation;
	}

	void FixedUpdate () {
		if(lastScreenOrientation != Screen.orientation){
			startCheckingCorectResolutionAndOrientation = true;
			lastScreenOrientation = Screen.orientation;
			RecalculateMatrix();
		}

		if(startCheckingCorectResolutionAndOrientation == true){
			if(Screen.orientation==ScreenOrientation.LandscapeLeft || Screen.orientation==ScreenOrientation.LandscapeRight){
				if(Screen.width>Screen.height){
					RecalculateMatrix();
					startCheckingCorectResolutionAndOrientation = false; 
				}
			}else if(Screen.orientation==ScreenOrientation.Portrait || Screen.orientation==ScreenOrientation.PortraitUpsideDown){
				if(Screen.width<Screen.height){
					RecalculateMatrix();
					startCheckingCorectResolutionAndOrientation = false; 
				}
			}
		}
	}
	

	/// <summary>
	/// Builds a perspective matrix with cot(fov/2) on the axis of the shorter screen side. For fov
	/// 60 at 1920×1080, [1,1] = 1.732 and [0,0] = 1.732 × 0.5625 ≈ 0.974; in portrait the two
	/// values swap. The terms a and b map near..far depth to -1..1, and d = -1 copies -z into w.
	/// </summary>
	private void RecalculateMatrix(){
		float w,h,f;
		if(Screen.height<Screen.width){
			w = (float)Screen.height/(float)Screen.width;
			h = Mathf.Cos(Mathf.Deg2Rad*(cam.fieldOfView/2))/Mathf.Sin(Mathf.Deg2Rad*(cam.fieldOfView/2));
			f = w*h;
		}else{
			w = (float)Screen.width/(float)Screen.height;
			f = Mathf.Cos(Mathf.Deg2Rad*(cam.fieldOfView/2))/Mathf.Sin(Mathf.Deg2Rad*(cam.fieldOfView/2));
			h = w*f;
		}

		float a = -(cam.farClipPlane+cam.nearClipPlane)/(cam.farClipPlane-cam.nearClipPlane);
		float b = -(2*cam.farClipPlane*cam.nearClipPlane)/(cam.farClipPlane-cam.nearClipPlane);
		float d = -1;
		
		
		matrix = Matrix4x4.zero;
		
		matrix[0,0] = f;
		matrix[1,1] = h;
		matrix[2,2] = a;
		matrix[2,3] = b;
		matrix[3,2] = d;
		

		
		cam.projectionMatrix = matrix;
	}


}
