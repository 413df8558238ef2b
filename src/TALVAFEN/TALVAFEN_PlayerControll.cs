/*
 * Drives the local player. While control is allowed, each frame turns and moves the body and its
 * child camera from touches or from the gyro, and every forward step first passes CheckHillByRay,
 * which refuses steep Terrain. The class also receives RPCs for the gender look, the name label
 * and the wing size; a size that arrives before windManager is set is cached and applied later in
 * FixedUpdate. Start finds the child named "Camera", applies the stored gender and publishes the
 * static Instance, so Instance is null until Start has run.
 */
using UnityEngine;

namespace TALVAFEN
{
    public class TALVAFEN_PlayerControll : MonoBehaviour
    {
		public TALVAFEN_GenreApply genreApplyMale;
		public TALVAFEN_GenreApply genreApplyfemale;


        /// <summary>
        /// Scales the touch slide deltas for both yaw and pitch.
        /// </summary>
        public static float Sensitivity_CameraSlideRotation = 0.35f;
        public static float rotation_multiplerPC = 800.0f;
        public static float rotation_speed_multipler_Android = 1.2f;
        /// <summary>
        /// Pitch limits in degrees on rotatedSumm, used by RotateCameraVerticly.
        /// </summary>
        private int downHorAngleLimiter = 90;
        private int upHorAngleLimiter = 90;
        private float rotation_speed_divider = 70.0f;
        public float runSpeed = 10.0f;
        public float moveSpeed = 5.0f;
        public float rotateMultipler = 5.0f;
        private bool canControl = true;
        private bool canMove = true;
        [HideInInspector]
        public GameObject goThis;
        public GameObject name_text;
        public TALVAFEN_TransformLerp transformLerp = new TALVAFEN_TransformLerp();

        public WingsManager windManager;
        private static TALVAFEN_PlayerControll instance;
        private float camRotCurentAngle = 0;
        private Transform transformMy;
        private GameObject cameraOfPlayerObj;
        private Vector3 curentCamPivitPointPos;


        /// <summary>
        /// Balance of CanControl sets: each true adds one and each false subtracts one.
        /// </summary>
        private int canControllCounter = 0;
        private Vector3 targetMovePosition = Vector3.zero;



        /// <summary>
        /// Offset in the camera's local space after it takes the player's rotation: 2 up and 3 back
        /// from where the player faces.
        /// </summary>
        [SerializeField]
        private Vector3 cameraOffsetFromPlayer = new Vector3(0f, 2f, -3f);

        private string debugString = string.Empty;
        /// <summary>
        /// Camera Euler angles kept between calls; only x (pitch) is changed by
        /// RotateCameraVerticly.
        /// </summary>
        private Vector3 starCamRot = Vector3.zero;
        

        float dpi = 160f;
        Rigidbody rigidbodyMy;
        bool nameWasSend = false;

        /// <summary>
        /// Running total of the pitch input that was applied, checked against the limits.
        /// </summary>
        float rotatedSumm = 0f;

		/// <summary>
		/// Set by InitWingsSize when windManager is still null, and consumed by FixedUpdate.
		/// </summary>
		bool needChangeWingsSize = false;
		float cachedWingsSize = 0f;

        public static TALVAFEN_PlayerControll Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Control is allowed only when the counter is exactly zero. Two false sets give -2, one
        /// true gives -1 (still blocked), and a second true returns to 0. A true set at zero gives
        /// 1, which also blocks, so each false must be paired with exactly one true.
        /// </summary>
        public bool CanControl
        {
            get
            {
                return canControl;
            }
            set
            {
                if (value == true)
                {
                    canControllCounter++;
                }
                else
                {
                    canControllCounter--;
                }
                if (canControllCounter == 0)
                {
                    canControl = true;
                }
                else
                {
                    canControl = false;
                }
            }
        }
        public bool CanMove
        {
            get
            {
                return canMove;
            }
            set
            {
                canMove = value;
            }
        }
        public Vector3 TargetMovePosition
        {
            set
            {
                targetMovePosition = value;
            }
        }

		[RPC]
        void ApplyGenre_RPC(bool globalLVar_IsMale)
		{
			genreApplyMale.Apply (globalLVar_IsMale);
			genreApplyfemale.Apply (globalLVar_IsMale);
		}
        [RPC]
        void SetName(string name)
        {
            name_text.GetComponent<TextMesh>().text = name;
        }

		/// <summary>
		/// If the wings manager is not assigned yet, the size is stored and FixedUpdate applies it
		/// once windManager becomes non-null.
		/// </summary>
		[RPC]
		void InitWingsSize(float size)
		{
			if (windManager == null) {
				needChangeWingsSize = true;
				cachedWingsSize = size;
			} else {
				windManager.SetWingsSize (size);
			}
		}
		/// <summary>
		/// Calls windManager directly, so the manager must already be assigned.
		/// </summary>
		[RPC]
		public void ChangeWingsSize(float size)
		{
			windManager.SetWingsSize (size);
		}

        public void InitWingSize()
        { 
        }


        void Start()
        {
            Transform t = transform.FindChild("Camera");
            if(t == null)
            {
                Debug.LogError("Cant find transform of Camera (child of " + gameObject.name +")");
            }

            cameraOfPlayerObj = t.gameObject;

            InitDPI();


            {
                rigidbodyMy = GetComponent<Rigidbody>();
            }

            SubscribeForEventsOfClass_ExmpleGUI();

			// Calls the RPC method locally with the stored gender flag; both apply objects get the
			// same flag.
			ApplyGenre_RPC (PhotonForAndroid.GlobalLevelVars.GenreIsMale);


            // The pitch baseline is the camera's starting angles.
            starCamRot = cameraOfPlayerObj.transform.eulerAngles;
            name_text.SetActive(false);
            instance = this;
            goThis = this.gameObject;
            transformMy = transform;
        }

        void FixedUpdate()
        {
            // Any linear or angular motion raises the sender's static flag for regular position
            // updates.
            if (rigidbodyMy.velocity.magnitude > 0 || rigidbodyMy.angularVelocity.magnitude > 0)
            {
                TALVAFEN_NetworkDataSender.SendPosAndRotRegular = true;
            }

			if(needChangeWingsSize && windManager != null)
			{
				needChangeWingsSize = false;
				windManager.SetWingsSize(cachedWingsSize);
			}

            if (!nameWasSend && EnterNameBase.Instance().NameWasEntered)
            {
                nameWasSend = true;
            }

        }

        /// <summary>
        /// Positive input lowers x and adds to rotatedSumm, negative input raises x and subtracts.
        /// A step that would reach a limit is skipped whole, not clamped: at rotatedSumm 85, input
        /// 6 gives 91, which is not below 90, so nothing changes. The camera then gets the body's
        /// yaw and zero roll.
        /// </summary>
        void RotateCameraVerticly(float inputAxeY)
        {
            if (inputAxeY > 0 && rotatedSumm + inputAxeY < upHorAngleLimiter)
            {                
                starCamRot = new Vector3(starCamRot.x - inputAxeY, starCamRot.y, 0f);
                rotatedSumm += inputAxeY;                
            }
            // rotatedSumm - (-inputAxeY) equals rotatedSumm + inputAxeY, so this checks that the
            // new sum stays above -90.
            if (inputAxeY < 0 && rotatedSumm - (-inputAxeY) > -downHorAngleLimiter)
            {                
                starCamRot = new Vector3(starCamRot.x + (-inputAxeY), starCamRot.y, 0f);
                rotatedSumm -= (-inputAxeY);                
            }


            Vector3 v = new Vector3(starCamRot.x, transform.rotation.eulerAngles.y, 0f);
            if (cameraOfPlayerObj != null)
            { cameraOfPlayerObj.transform.rotation = Quaternion.Euler(v); }            
        }

        /// <summary>
        /// In gyro mode the body yaw and the camera pitch and roll follow the device. Every touch
        /// on the left half adds one forward step while movement is allowed and no steep terrain
        /// lies ahead, so two fingers walk twice as fast.
        /// </summary>
        void CameraAndPlayerRotationAnMove_Mobile_Gyro()
        {
            // The body takes only the gyro yaw; the camera takes the gyro pitch and roll together
            // with the body's yaw.
            transformMy.eulerAngles = new Vector3(0f, Gyro.getInstance().GetEulersGlobal().y, 0f);
            cameraOfPlayerObj.transform.eulerAngles = new Vector3(Gyro.getInstance().GetEulersGlobal().x, transformMy.eulerAngles.y, Gyro.getInstance().GetEulersGlobal().z);
            foreach (Touch t in UnityEngine.Input.touches)
            {
                // Screen.width / 2 is integer division, so on a 1080-wide screen a touch at x 540
                // still counts as the left half.
                if (t.position.x > Screen.width / 2 || !canMove || !CheckHillByRay()) { continue; }
                transformMy.Translate(0f, 0f, moveSpeed * Time.deltaTime);
            }
        }

        /// <summary>
        /// A touch on the right half looks around, with yaw on the body and pitch on the camera. A
        /// touch on the left half walks while movement is allowed and no steep terrain lies ahead.
        /// Several touches add up within one frame.
        /// </summary>
        void CameraAndPlayerRotationAnMove_Mobile()
        {



            foreach (Touch t in UnityEngine.Input.touches)
            {

                if (t.position.x > Screen.width / 2)
                {
                    // Horizontal slide turns the body and vertical slide pitches the camera, both
                    // scaled by the same sensitivity.
                    transformMy.Rotate(0f, IndependentSlide.X_SpeedDependent(t) * Sensitivity_CameraSlideRotation, 0f);
                    RotateCameraVerticly(IndependentSlide.Y_SpeedDependent(t) * Sensitivity_CameraSlideRotation);
                }
                else if (canMove && CheckHillByRay())
                {
                    transformMy.Translate(0f, 0f, moveSpeed * Time.deltaTime);
                }
            }
        }



        /// <summary>
        /// Paired with OnDestroy: removing a new delegate for the same method and target detaches
        /// the original one.
        /// </summary>
        void SubscribeForEventsOfClass_ExmpleGUI()
        {
            TALVAFEN_ExampleGUI.Instance.EventButtonHolding_FlyFront += new TALVAFEN_ExampleGUI.DelegateEmpty(EventSobscriber_ButtonFlyFrontHolding);
        }
        void OnDestroy()
        {
            TALVAFEN_ExampleGUI.Instance.EventButtonHolding_FlyFront -= new TALVAFEN_ExampleGUI.DelegateEmpty(EventSobscriber_ButtonFlyFrontHolding);
        }

        /// <summary>
        /// Runs for each holding event from the GUI and moves one forward step only when control
        /// and movement are both allowed and the slope check passes.
        /// </summary>
        void EventSobscriber_ButtonFlyFrontHolding()
        {
            if(canControl && canMove)
            {
                if (CheckHillByRay())
                {
                    transformMy.Translate(0f, 0f, moveSpeed * Time.deltaTime);
                }
            }
        }

        /// <summary>
        /// The rotation is copied before Translate, so the offset follows the player's facing.
        /// </summary>
        void UpdateLinkedCamera()
        {
            if (cameraOfPlayerObj != null)
            {
                cameraOfPlayerObj.transform.position = transform.position;
                cameraOfPlayerObj.transform.rotation = transform.rotation;
                cameraOfPlayerObj.transform.Translate(cameraOffsetFromPlayer);
            }
        }


        /// <summary>
        /// The gyro and touch modes are exclusive, and neither runs while the CanControl counter is
        /// non-zero.
        /// </summary>
        void Update()
        {
            if (canControl)
            {
                if (Gyro.getInstance().IsTurnedOn())
                {
                    CameraAndPlayerRotationAnMove_Mobile_Gyro();
                }
                else
                {
                    CameraAndPlayerRotationAnMove_Mobile();
                }
            }
        }

		[SerializeField] PlayerFootGround playerFootGround;
		private RaycastHit rayHit;
        /// <summary>
        /// Casts a line from the foot point along its forward vector and drawn for 5 s in the
        /// editor. Movement is refused only when the first hit is an object named "Terrain" whose
        /// normal is more than 50 degrees from up; no hit or any other object allows it.
        /// </summary>
        bool CheckHillByRay()
        {
			Debug.DrawLine (playerFootGround.getPosition(), playerFootGround.getPosition() + playerFootGround.getForward(), Color.red, 5f);

            bool MoveTrue = true;
			if (Physics.Linecast(playerFootGround.getPosition(), playerFootGround.getPosition() + playerFootGround.getForward(), out rayHit) && rayHit.collider != null)
            {
                if (rayHit.collider.gameObject.name == "Terrain")
                {
                    if(Vector3.Angle(rayHit.normal, Vector3.up) > 50)
                    {
                        MoveTrue = false;
                    }
                }
            }

            return MoveTrue;
        }


        /// <summary>
        /// Left Shift switches to runSpeed, and W or E moves forward after the slope check. Mouse
        /// deltas are divided by the screen size and multiplied by 800: Mouse X of 2 on a 1600-wide
        /// screen gives 2 / 1600 * 800 = 1 degree of yaw.
        /// </summary>
        void ControllMovement_PC()
        {
            float runModifer = moveSpeed;
            if (Input.GetKey(KeyCode.LeftShift))
            {
                runModifer = this.runSpeed;
            }

            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.E))
            {
                if (CheckHillByRay())
                {
                    transformMy.Translate(0, 0, runModifer * Time.deltaTime);
                }
            }


            float _axeX = Input.GetAxis("Mouse X") / Screen.width * rotation_multiplerPC;
            transform.Rotate(0, _axeX, 0);

            float _axeY = Input.GetAxis("Mouse Y") / Screen.height * rotation_multiplerPC;
            RotateCameraVerticly(_axeY);
        }

        /// <summary>
        /// Walk and run animations change only while the wings are inactive. Holding Q or E keeps
        /// the wings on and sends WINGS_ON, and releasing sends WINGS_OFF. Releasing W, 1 or 3
        /// returns to idle, 1 waves hello, and 2 toggles wing visibility.
        /// </summary>
        void ControllAnimations_PC()
        {

            if (Input.GetKeyDown(KeyCode.LeftShift) && !WingsManager.Instance.IsActive && Input.GetKey(KeyCode.W))
                TALVAFEN_PlayerAnimatorControler.Instance.PlayAnimationAndSendViaPhoton(TALVAFEN_PlayerAnimatorControler.EnAnimations.RUN);

            if (Input.GetKeyUp(KeyCode.LeftShift) && !WingsManager.Instance.IsActive && Input.GetKey(KeyCode.W))
                TALVAFEN_PlayerAnimatorControler.Instance.PlayAnimationAndSendViaPhoton(TALVAFEN_PlayerAnimatorControler.EnAnimations.WALK);

            if (Input.GetKeyDown(KeyCode.W) && !WingsManager.Instance.IsActive)
            {
                if (Input.GetKey(KeyCode.LeftShift))
                    TALVAFEN_PlayerAnimatorControler.Instance.PlayAnimationAndSendViaPhoton(TALVAFEN_PlayerAnimatorControler.EnAnimations.RUN);
                else
                    TALVAFEN_PlayerAnimatorControler.Instance.PlayAnimationAndSendViaPhoton(TALVAFEN_PlayerAnimatorControler.EnAnimations.WALK);
            }

            if (Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.Alpha1) || Input.GetKeyUp(KeyCode.Alpha3))
                TALVAFEN_PlayerAnimatorControler.Instance.PlayAnimationAndSendViaPhoton(TALVAFEN_PlayerAnimatorControler.EnAnimations.IDLE);

            if (Input.GetKeyDown(KeyCode.Q))
            {
                WingsManager.Instance.IsActive = true;
                TALVAFEN_NetworkDataSender.SendDataByType(TALVAFEN_DataSendTypes.WINGS_ON, string.Empty);
            }
            else if (Input.GetKeyUp(KeyCode.Q))
            {
                WingsManager.Instance.IsActive = false;
                TALVAFEN_NetworkDataSender.SendDataByType(TALVAFEN_DataSendTypes.WINGS_OFF, string.Empty);
            }

            if (Input.GetKeyDown(KeyCode.E))
            {
                WingsManager.Instance.IsActive = true;
                TALVAFEN_NetworkDataSender.SendDataByType(TALVAFEN_DataSendTypes.WINGS_ON, string.Empty);
            }
            else if (Input.GetKeyUp(KeyCode.E))
            {
                WingsManager.Instance.IsActive = false;
                TALVAFEN_NetworkDataSender.SendDataByType(TALVAFEN_DataSendTypes.WINGS_OFF, string.Empty);
            }

            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                TALVAFEN_PlayerAnimatorControler.Instance.PlayAnimationAndSendViaPhoton(TALVAFEN_PlayerAnimatorControler.EnAnimations.HELLO);
            }

            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                WingsManager.Instance.HideUnhide();
            }
        }

        /// <summary>
        /// Screen.dpi is 0 when the platform cannot tell, so 160 is used instead.
        /// </summary>
        void InitDPI()
        {
            dpi = Screen.dpi;
            if (dpi == 0)
            {
                dpi = 160;
            }
        }

    }
}
