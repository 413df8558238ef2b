/*
 * Owns both wings and the flight physics. Init must be called before use: it sets Instance,
 * initializes the wings, loads the saved stats and fills the energy reserve. While IsActive,
 * Update flaps the wings, drains the reserve, turns gravity off, damps falling and pushes up; an
 * empty reserve or a deactivation calls StopFly, and while grounded the reserve refills. Pickups
 * call IncreaseSizeAndAllOther, which saves each stat it changes, and OnGUI draws a stats button
 * that toggles between a compact and a detailed view.
 */
using UnityEngine;
using NS_MyGUI;
using NS_Localizator_5;
using ScreenPersantage_v1f1;
using TALVAFEN;
using System;

//Manager that control wings
namespace TALVAFEN
{
    public class WingsManager : MonoBehaviour
    {
        private static WingsManager instance;

        public WingLeft wingLeft;
        public WingRight wingRight;

        [SerializeField]
        Rigidbody rigidbodyMy;

        /// <summary>
        /// Starting values. LoadPlayerPrefs replaces size, speed, maximum reserve and lift with the
        /// saved ones.
        /// </summary>
        float wingSize = 0.05f;
        float forceUp = 100f;
        float wingSpeed = 400f;

        /// <summary>
        /// Upper bound for the refill. Init fills curentForcesReserv up to this value.
        /// </summary>
        float maxForcesReserv = 100f;

        /// <summary>
        /// One pickup at the defaults gives size 0.05 to 0.051, speed 400 to 399.64, reserve +40
        /// and lift 100 to 100.3.
        /// </summary>
        float sizeIncreazeStep = 0.001f;
        float speedDeceraseStep = 0.36f;
        float forceMaxReserveIncreazeStep = 40f;
        float increaseForceUpStep = 0.3f;



        string PLAYER_PREF_WingSize = "TALVAFEN_WindsManager_startScale";
        string PLAYER_PREF_ForceUp = "TALVAFEN_WindsManager_ForceUp";
        string PLAYER_PREF_MaxReservForce = "TALVAFEN_WindsManager_MaxReservForce";
        string PLAYER_PREF_Speed = "TALVAFEN_WindsManager_Speed";

        int rotateDirection = 1; //-1 / 1

        bool isActive = false;

        /// <summary>
        /// Set in Start to the chat line height plus the banner height, and used as the top of the
        /// stats button.
        /// </summary>
        int SmallChatLineBottomPositionY_PIXELS = 0;

        void InitVarsInInit()
        {
            // Pixel sizes taken from screen percentages; the detailed view spans the full screen
            // width.
            infoAreaWidthPX_AD = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(30);//500 - PX
            infoAreaHeightPX_AD = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(16);
            infoAreaBigWidthPX_AD = Screen.width;
            infoAreaBigHeightPX_AD = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(15);
        }

        public static WingsManager Instance
        {
            get
            {
                return instance;
            }
        }


        void Start()
        {
            SmallChatLineBottomPositionY_PIXELS = (MyChat_Settings.SmallChatLineHeightGet() + NS_AdMobVelvavel.AdsSizeHelper.Banner_HEIGHT_PIXELS);
        }


        /// <summary>
        /// Setting true plays idle and records the time flight started; setting false runs StopFly.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                isActive = value;
                if (value == true)
                {
                    TALVAFEN_PlayerAnimatorControler.Instance.PlayAnimationAndSendViaPhoton(TALVAFEN_PlayerAnimatorControler.EnAnimations.IDLE); startWingingTime = Time.time;
                }
                else
                {
                    StopFly();
                }
            }
        }

        enum EN_CURENT_STATISTIC_STATE { SMALL_WINDOW, BIG_WINDOW }
        EN_CURENT_STATISTIC_STATE enCurentStatisticState = EN_CURENT_STATISTIC_STATE.SMALL_WINDOW;

        public bool SimulateWinding = false;



        /// <summary>
        /// Static, so it is shared by every instance of the manager.
        /// </summary>
        static float startWingingTime = 0;
        float curentForcesReserv = 0;

        void OnGUI()
        {
            MySkin.Instance.Apply();
            ScreenPersantage_v1f1.ScreenPersentage.AdaptFontSize();
            GUI.skin.button.alignment = TextAnchor.UpperLeft;
            string statsText = string.Empty;


            int buttonY = SmallChatLineBottomPositionY_PIXELS + ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(0.5f);

            // Rounds to four decimals: 0.05123 shows as 0.0512.
            float roundedWingSize = Mathf.Round(wingSize * 10000f) / 10000f;
            switch (enCurentStatisticState)
            {
                case EN_CURENT_STATISTIC_STATE.SMALL_WINDOW:
                    {
                        // The energy is truncated to an int for display.
                        statsText = ("WS:" + roundedWingSize) + "\nWE:" + ((int)curentForcesReserv);
                        if (GUI.Button(new Rect(0, buttonY, infoAreaWidthPX_AD, infoAreaHeightPX_AD), statsText))
                        {
                            enCurentStatisticState = EN_CURENT_STATISTIC_STATE.BIG_WINDOW;
                        }
                        break;
                    }
                case EN_CURENT_STATISTIC_STATE.BIG_WINDOW:
                    {
                        statsText = "WS" + '(' + Localizator.I.String(LE_XML_common.WINGS_SIZE) + "): " + (roundedWingSize) + "\nWE" + '(' + Localizator.I.String(LE_XML_common.WINGS_ENERGY) + "):" + ((int)curentForcesReserv);
                        if (GUI.Button(new Rect(0, buttonY, infoAreaBigWidthPX_AD, infoAreaBigHeightPX_AD), statsText))
                        {
                            enCurentStatisticState = EN_CURENT_STATISTIC_STATE.SMALL_WINDOW;
                        }
                        break;
                    }
            }
        }

        int infoAreaWidthPX_AD = 0;
        int infoAreaHeightPX_AD = 0;
        int infoAreaBigWidthPX_AD = 0;
        int infoAreaBigHeightPX_AD = 0;




        /// <summary>
        /// Speed, reserve and lift change only when the size actually grew.
        /// </summary>
        public void IncreaseSizeAndAllOther()
        {
            if (IncreaseSize())
            {
                DecreaseSpeed();

                IncreaseMaxReservForce();

                IncreaseForceUp();
            }
        }

        /// <summary>
        /// Once the size passes 1 it is clamped to 1 and the method returns false without applying
        /// or saving: 0.9995 + 0.001 becomes 1 and returns false.
        /// </summary>
        bool IncreaseSize()
        {
            wingSize += sizeIncreazeStep;
            if (wingSize > 1f) { wingSize = 1f;
            return false;}
            ChangeWingsSize(wingSize);
            PlayerPrefs.SetFloat(PLAYER_PREF_WingSize, wingSize);
            return true;
        }

        void DecreaseSpeed()
        {
            wingSpeed -= (speedDeceraseStep);
            PlayerPrefs.SetFloat(PLAYER_PREF_Speed, wingSpeed);
        }

        void IncreaseMaxReservForce()
        {
            // The current reserve grows as well, so a pickup grants energy at once.
            curentForcesReserv += forceMaxReserveIncreazeStep;
            maxForcesReserv += forceMaxReserveIncreazeStep;
            PlayerPrefs.SetFloat(PLAYER_PREF_MaxReservForce, maxForcesReserv);
        }

        void IncreaseForceUp()
        {
            forceUp += increaseForceUpStep;
            PlayerPrefs.SetFloat(PLAYER_PREF_ForceUp, forceUp);
        }


        /// <summary>
        /// Current field values act as the defaults when a key is absent, and a saved size at or
        /// below 0.01 is replaced by 0.05.
        /// </summary>
        void LoadPlayerPrefs()
        {
            wingSize = PlayerPrefs.GetFloat(PLAYER_PREF_WingSize, wingSize);
            if (wingSize <= 0.01f) { wingSize = 0.05f; }
            wingSpeed = PlayerPrefs.GetFloat(PLAYER_PREF_Speed, wingSpeed);
            maxForcesReserv = PlayerPrefs.GetFloat(PLAYER_PREF_MaxReservForce, maxForcesReserv);
            forceUp = PlayerPrefs.GetFloat(PLAYER_PREF_ForceUp, forceUp);
        }



        public void Init()
        {
            InitVarsInInit();

            wingLeft.InitLocal();
            wingRight.InitLocal();

            instance = this;
            wingLeft.InitInstance();
            wingRight.InitInstance();

            LoadWingsSize();

            curentForcesReserv = maxForcesReserv;
        }

        /// <summary>
        /// Loads every saved stat, not only the size, then scales both wings.
        /// </summary>
        public float LoadWingsSize()
        {
            LoadPlayerPrefs();
            ChangeWingsSize(wingSize);
            return wingSize;
        }

        /// <summary>
        /// Runs every frame and clamps a size above 1, applies it and saves it.
        /// </summary>
        void Antichit_WingsSize()
        {
            if (wingSize > 1f) { wingSize = 1f;
            
            ChangeWingsSize(wingSize);
             PlayerPrefs.SetFloat(PLAYER_PREF_WingSize, wingSize);}
        }

        /// <summary>
        /// The parameter hides the field of the same name; this only scales the wings and neither
        /// stores nor saves the size.
        /// </summary>
        void ChangeWingsSize(float wingSize)
        {
            wingLeft.ChangeSize(wingSize);
            wingRight.ChangeSize(wingSize);
        }

        /// <summary>
        /// Goes through the wings' Init, which uses transform directly, and changes neither
        /// wingSize nor the saved value.
        /// </summary>
        public void SetWingsSize(float size)
        {
            wingLeft.Init(size);
            wingRight.Init(size);
        }



        void Update()
        {
            Antichit_WingsSize(); //Застраховка большого размера крыльев

			// Flaps the wings without using energy or applying force.
			if (SimulateWinding)
            {
                wingLeft.Rotation(wingSpeed);
                wingRight.Rotation(wingSpeed);
            }
            else
                if (isActive == true)
                {
                    if (rigidbodyMy != null && curentForcesReserv > 0)
                    {
                        wingLeft.Rotation(wingSpeed);
                        wingRight.Rotation(wingSpeed);


                        // Each frame subtracts the seconds since flight began, not a per-frame
                        // amount. At 50 updates per second the total drain after t seconds is
                        // about 25 * t * t, so a reserve of 100 lasts about 2 s.
                        curentForcesReserv -= (Time.time - startWingingTime);


                        // Falling speed is cut by 20% each frame while flying.
                        if (rigidbodyMy.velocity.y < 0)
                        { rigidbodyMy.velocity = new Vector3(rigidbodyMy.velocity.x, rigidbodyMy.velocity.y * .8f, rigidbodyMy.velocity.z); }
                        rigidbodyMy.useGravity = false;

                        // Lift is applied as a continuous force scaled by deltaTime.
                        rigidbodyMy.AddForce(0, forceUp * Time.deltaTime, 0);
                    }
                    else
                    {
                        StopFly();
                    }
                }
                else
                {
                    // Refills at maxForcesReserv / 50 per second, so a reserve of 100 gains 2 per
                    // second and goes from empty to full in 50 s. The last step can go slightly
                    // past the maximum.
                    if (curentForcesReserv < maxForcesReserv)
                    {
                        curentForcesReserv += (maxForcesReserv / 50) * Time.deltaTime;
                    }
                }
        }

        public void HideUnhide()
        {
            wingLeft.HideUnhide();
            wingRight.HideUnhide();
        }

        /// <summary>
        /// Writes the field rather than IsActive, because the property setter itself calls StopFly.
        /// </summary>
        void StopFly()
        {
            isActive = false;

            wingLeft.ResetRotation();
            wingRight.ResetRotation();
            if (rigidbodyMy != null)
            {
                rigidbodyMy.useGravity = true;
            }
        }

        /// <summary>
        /// Writes the current values back under all four keys.
        /// </summary>
        void ResetThisPlayerPrefs()
        {
            PlayerPrefs.SetFloat(PLAYER_PREF_WingSize, wingSize);
            PlayerPrefs.SetFloat(PLAYER_PREF_Speed, wingSpeed);
            PlayerPrefs.SetFloat(PLAYER_PREF_MaxReservForce, maxForcesReserv);
            PlayerPrefs.SetFloat(PLAYER_PREF_ForceUp, forceUp);
        }
    }
}
