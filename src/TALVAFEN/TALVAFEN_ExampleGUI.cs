/*
 * Draws the in-game IMGUI screen as a three-state machine (name entry, game buttons, main menu),
 * picked in OnGUI on every GUI pass. Update switches to the main menu when mainMenu reports Escape
 * and stores the previous state, and the menu's closed event restores it. In the game state,
 * square touch buttons sized from screen percentages turn wings on and off and play animations
 * through singletons, queueing network records. Holding the fly-front button raises an event for
 * subscribers. Chat history open and close events switch player control off and on. Button sizes
 * stay zero until Start has run.
 */
using PhotonForAndroid;
using UnityEngine;

namespace TALVAFEN
{
    public class TALVAFEN_ExampleGUI : MonoBehaviour
    {
        /// <summary>
        /// Parameterless callback type shared by all the button-holding events.
        /// </summary>
        public delegate void DelegateEmpty();

        public event DelegateEmpty EventButtonHolding_move;
        /// <summary>
        /// Raised on every OnGUI pass in which the FF button reports HOLDING, so subscribers run
        /// continuously for as long as it is held.
        /// </summary>
        public event DelegateEmpty EventButtonHolding_FlyFront;
        public event DelegateEmpty EventButtonHolding_Animation1;
        public event DelegateEmpty EventButtonHolding_Animation2;
        public event DelegateEmpty EventButtonHolding_Animation3;

        /// <summary>
        /// Which screen OnGUI draws. The default value of enCurentGUI is ENTER_NAME, the first
        /// member.
        /// </summary>
        private enum EnCurentGUI
        {
            ENTER_NAME,
            GAME_GUI,
            MAIN_MENU
        }

        /// <summary>
        /// Set in Start only when still null, so the first instance to start keeps it. It is null
        /// before any Start runs.
        /// </summary>
        private static TALVAFEN_ExampleGUI instance;
        private EnCurentGUI enCurentGUI;
        /// <summary>
        /// Gap in pixels between neighbouring buttons, 2% from PersentToPX.
        /// </summary>
        private int horOffset;
        /// <summary>
        /// Side length of every square button, 15% from PersentToPX. The same value is used for
        /// both width and height.
        /// </summary>
        private int buttonsHeight;
        /// <summary>
        /// True draws MyChat and skips the name screen. False draws the name screen first and then
        /// MyChatReplacement.
        /// </summary>
        private bool realChat = true;

        /// <summary>
        /// State to return to when the main menu closes. It starts at GAME_GUI so closing the menu
        /// has a valid target even if nothing was saved.
        /// </summary>
        private EnCurentGUI lastGUIState = EnCurentGUI.GAME_GUI;

        //mainManu-----------------------
        private MainMenu mainMenu = new MainMenu();


        /// <summary>
        /// Sizes are computed once, so a later change in screen size does not resize the buttons.
        /// </summary>
        private void InitVarsInStart()
        {
            horOffset = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(2);
            buttonsHeight = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(15);
        }

        private void OnApplicationPause(bool pauseStatus)
        {
        }

        private void OnApplicationQuit()
        {
        }

        //Public
        public static TALVAFEN_ExampleGUI Instance
        {
            get { return TALVAFEN_ExampleGUI.instance; }
        }

        //MonoBehaviour.
        private void Start()
        {
            // MyChatReplacement.Instance must already exist when this Start runs, because it is
            // dereferenced directly.
            mainMenu.Event_LoadBackSceneButtonPressd += Event_LoadBackSceneButtonPressd_MainMenu;
            mainMenu.Event_MainManuClosed += Event_MainManuClosed_MainMenu;

            MyChatReplacement.Instance.Event_ChatHistoryOpened += Event_ChatHistoryOpened_MyChatReplacement;
            MyChatReplacement.Instance.Event_ChatHistoryClosed += Event_ChatHistoryClosed_MyChatReplacement;

            InitVarsInStart();
            if (instance == null)
            {
                instance = this;
            }
        }

        //mainMenu-----------------------
        void Event_LoadBackSceneButtonPressd_MainMenu()
        {
            // The Photon connection is dropped before the genre selection scene loads.
            PhotonNetwork.Disconnect();
            SceneLoader.LoadScene("genreSeletion");
        }

        void Event_MainManuClosed_MainMenu()
        {
            // Goes back to the screen that was active before Escape opened the menu.
            enCurentGUI = lastGUIState;
        }

        void Event_ChatHistoryOpened_MyChatReplacement()
        {
            // TALVAFEN_PlayerControll.Instance must be set by the time chat history opens. Control
            // stays off until the closed event arrives.
            TALVAFEN_PlayerControll.Instance.CanControl = false;
        }

        void Event_ChatHistoryClosed_MyChatReplacement()
        {
            TALVAFEN_PlayerControll.Instance.CanControl = true;
        }

        private void Update()
        {
            if (mainMenu.SafeEscPressd())
            {
                // The guard stops a second Escape from saving MAIN_MENU as the previous state.
                // Without it, closing the menu would leave the screen in the menu.
                if (enCurentGUI != EnCurentGUI.MAIN_MENU)
                {
                    lastGUIState = enCurentGUI;
                    enCurentGUI = EnCurentGUI.MAIN_MENU;
                }
            }
        }


        private void OnGUI()
        {
            // The skin and font size are applied on every pass before drawing, so every branch
            // below uses them.
            NS_MyGUI.MySkin.Instance.Apply();
            ScreenPersantage_v1f1.ScreenPersentage.AdaptFontSize();

            switch (enCurentGUI)
            {
                // With realChat true, ENTER_NAME is passed over straight to the game buttons on
                // the next GUI pass; otherwise the name screen is drawn until its PLAY is pressed.
                case EnCurentGUI.ENTER_NAME:
                    if (realChat)
                    {
                        enCurentGUI = EnCurentGUI.GAME_GUI;
                    }
                    else
                    {
                        if (GUIEnterName3.Instance.OnGUIMy())
                        {
                            enCurentGUI = EnCurentGUI.GAME_GUI;
                        }
                    }
                    break;
                // Both branches draw the same buttons and differ only in which chat is drawn
                // beside them.
                case EnCurentGUI.GAME_GUI:
                    if (realChat)
                    {
                        DrawMoveButtons();
                        MyChat.Instance.OnGUIMy();
                    }
                    else
                    {
                        DrawMoveButtons();
                        MyChatReplacement.Instance.OnGUIMy();
                    }
                    break;
                case EnCurentGUI.MAIN_MENU:
                    // While the menu is open, no game buttons or chat are drawn, so they cannot be
                    // pressed.
                    mainMenu.OnGUI_My();
                    break;
            }
        }

        private void DrawMoveButtons()
        {
            // Draws the gyro button, the fly (F) and fly-front (FF) buttons, and the two animation
            // buttons, in that order.
            Button_Gyro();
            ButtonDo_Fly();
            ButtonDo_FlyFront();
            ButtonDo_Animation1();
            ButtonDo_Animation2();
        }

        void Button_Gyro()
        {
            // Bottom-left corner, one button height above the bottom row: x = 0, y = Screen.height
            // - 2*buttonsHeight. For example, with a height of 1080 and buttonsHeight 162, y =
            // 756.
            Rect rectLarge = new Rect(0, Screen.height - buttonsHeight*2, buttonsHeight, buttonsHeight);
            Gyro.getInstance().GUI_Button(rectLarge);
        }

        private void ButtonDo_Move()
        {
            Rect rectLarge = new Rect(0, Screen.height - buttonsHeight, buttonsHeight, buttonsHeight);
            switch (NS_MyGUI.VelvavelGUIStatic.ButtonShowStates(rectLarge, "UP", TextAnchor.MiddleCenter, false))
            {
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.DOWN:
                {//start move animation
                    if (!WingsManager.Instance.IsActive)
                    {
                        TALVAFEN_PlayerAnimatorControler.Instance.PlayAnimationAndSendViaPhoton(
                        TALVAFEN_PlayerAnimatorControler.EnAnimations.WALK);
                    }
                    break;
                }
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.HOLDING:
                {
                    //опасность на каждом кадре. Но нам это нужно. а таких кнопок в игре -4 всего, по этому терпимо. 
                    if (EventButtonHolding_move != null)
                    {
                        EventButtonHolding_move();
                    }
                    break;
                }
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.UP_ON_DOWN_RECT:
                {//stop start move animation
                    TALVAFEN_PlayerAnimatorControler.Instance.PlayAnimationAndSendViaPhoton(
                        TALVAFEN_PlayerAnimatorControler.EnAnimations.IDLE);
                    break;
                }
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.UP_OUT_OF_BUTTON:
                {//stop start move animation
                    TALVAFEN_PlayerAnimatorControler.Instance.PlayAnimationAndSendViaPhoton(
                        TALVAFEN_PlayerAnimatorControler.EnAnimations.IDLE);
                    break;
                }
            }
        }

        private void ButtonDo_Fly()
        {
            // Second slot on the bottom row: x = buttonsHeight + horOffset. For example, 162 + 22
            // = 184.
            Rect rectLarge = new Rect(buttonsHeight + horOffset, Screen.height - buttonsHeight, buttonsHeight,
                                      buttonsHeight);
            switch (NS_MyGUI.VelvavelGUIStatic.ButtonShowStates(rectLarge, "F", TextAnchor.MiddleCenter, false))
            {
                // Wings are on only while the button is pressed. A press sets them active and
                // queues WINGS_ON, and either kind of release clears them and queues WINGS_OFF.
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.DOWN:
                    {
                        WingsManager.Instance.IsActive = true;
                        TALVAFEN_NetworkDataSender.SendDataByType(TALVAFEN_DataSendTypes.WINGS_ON);
                        break;
                    }
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.HOLDING:
                    {
                        break;
                    }
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.UP_ON_DOWN_RECT:
                    {
                        WingsManager.Instance.IsActive = false;
                        TALVAFEN_NetworkDataSender.SendDataByType(TALVAFEN_DataSendTypes.WINGS_OFF);
                        break;
                    }
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.UP_OUT_OF_BUTTON:
                    {
                        WingsManager.Instance.IsActive = false;
                        TALVAFEN_NetworkDataSender.SendDataByType(TALVAFEN_DataSendTypes.WINGS_OFF);
                        break;
                    }
            }
        }

        private void ButtonDo_FlyFront()
        {
            // Third slot on the bottom row: x = 2*buttonsHeight + 2*horOffset. For example, 324 +
            // 44 = 368.
            Rect rectLarge = new Rect(buttonsHeight * 2 + horOffset * 2, Screen.height - buttonsHeight, buttonsHeight,
                                      buttonsHeight);
            switch (NS_MyGUI.VelvavelGUIStatic.ButtonShowStates(rectLarge, "FF", TextAnchor.MiddleCenter, false))
            {
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.DOWN:
                    {
                        if (!WingsManager.Instance.IsActive)
                        {
                            WingsManager.Instance.IsActive = true;
                        }

                        // WINGS_ON is queued on every press, even when the wings were already
                        // active.
                        TALVAFEN_NetworkDataSender.SendDataByType(TALVAFEN_DataSendTypes.WINGS_ON);

                        break;
                    }
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.HOLDING:
                    {
                        //опасность на каждом кадре. но не страшно 4 кнопоки по этому субобптимально но терпимо
                        if (EventButtonHolding_FlyFront != null)
                        {
                            EventButtonHolding_FlyFront();
                        }

                        break;
                    }
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.UP_ON_DOWN_RECT:
                    {
                        WingsManager.Instance.IsActive = false;
                        TALVAFEN_NetworkDataSender.SendDataByType(TALVAFEN_DataSendTypes.WINGS_OFF);
                        break;
                    }
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.UP_OUT_OF_BUTTON:
                    {
                        WingsManager.Instance.IsActive = false;
                        TALVAFEN_NetworkDataSender.SendDataByType(TALVAFEN_DataSendTypes.WINGS_OFF);
                        break;
                    }
            }
        }

        private void ButtonDo_Animation2()
        {
            // Bottom-right corner: x = Screen.width - buttonsHeight.
            Rect rectLarge = new Rect(Screen.width - buttonsHeight, Screen.height - buttonsHeight, buttonsHeight,
                                      buttonsHeight);
            switch (NS_MyGUI.VelvavelGUIStatic.ButtonShowStates(rectLarge, "2", TextAnchor.MiddleCenter, false))
            {
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.DOWN:
                    {
                        // HideUnhide is called only on press. Release states do nothing for this
                        // button.
                        WingsManager.Instance.HideUnhide();
                        break;
                    }
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.UP_ON_DOWN_RECT:
                    {
                        break;
                    }
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.UP_OUT_OF_BUTTON:
                    {
                        break;
                    }
            }
        }

        private void ButtonDo_Animation1()
        {
            // One slot left of button "2": x = Screen.width - 2*buttonsHeight - horOffset. For
            // example, 1920 - 324 - 22 = 1574.
            Rect rectLarge = new Rect(Screen.width - buttonsHeight * 2 - horOffset, Screen.height - buttonsHeight,
                                      buttonsHeight, buttonsHeight);
            switch (NS_MyGUI.VelvavelGUIStatic.ButtonShowStates(rectLarge, "1", TextAnchor.MiddleCenter, false))
            {
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.DOWN:
                    {
                        // HELLO plays only while the wings are inactive. Release still sends IDLE
                        // in every case, even when HELLO was skipped.
                        if (!WingsManager.Instance.IsActive)
                        {
                            TALVAFEN_PlayerAnimatorControler.Instance.PlayAnimationAndSendViaPhoton(
                                TALVAFEN_PlayerAnimatorControler.EnAnimations.HELLO);
                        }

                        break;
                    }
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.HOLDING:
                    {
                        break;
                    }
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.UP_ON_DOWN_RECT:
                    {
                        TALVAFEN_PlayerAnimatorControler.Instance.PlayAnimationAndSendViaPhoton(
                            TALVAFEN_PlayerAnimatorControler.EnAnimations.IDLE);
                        break;
                    }
                case NS_MyGUI.VelvavelGUIStatic.EnButtonState.UP_OUT_OF_BUTTON:
                    {
                        TALVAFEN_PlayerAnimatorControler.Instance.PlayAnimationAndSendViaPhoton(
                            TALVAFEN_PlayerAnimatorControler.EnAnimations.IDLE);
                        break;
                    }
            }
        }
    }
}
