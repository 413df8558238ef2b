/*
 * Draws an on-screen panel of square buttons with immediate-mode Unity GUI. The panel is driven by
 * a three-state machine, and the host must call OnGUIMy once per GUI pass. While closed, only one
 * main button is drawn; pressing it opens a wrapping grid of buttons taken from the PanelButtons
 * list, with a close cross at the top-right. The MY_ADS button switches to a slide view where the
 * user steps through the loaded applications; picking one raises an event and returns
 * GAME_ADVERTISMENT_PRESSD. Panel_Text keeps a message counter for the chat button and expires its
 * new-text flag on a timer checked each pass.
 */
using UnityEngine;
using NS_VelvavelGUI_1;
using PixelPerfect_v1f1;

namespace NS_ListOfMyGoogleGames_6
{
    /// <summary>
    /// Holds one grid button: its label, an optional texture, and the working name that tells the
    /// panel what a press does. The draw mode is recomputed after every change to the text or
    /// texture, so Draw always calls the matching button overload.
    /// </summary>
    public class ButtonForPanelButtons
    {
        Texture2D texture2D;
        PanelButtons.EN_NameWorking en_nameWorking;
        /// <summary>
        /// Must not be null, because SetDrawMode reads its Length; the constructor and SetText pass
        /// their argument straight in.
        /// </summary>
        string text = string.Empty;

        EN_DrawMode en_curentDrawMode = EN_DrawMode.TEXT_ONLY;

        public ButtonForPanelButtons(string _text, PanelButtons.EN_NameWorking _en_nameWorking, Texture2D _texture2D)
        {
            text = _text;
            texture2D = _texture2D;
            en_nameWorking = _en_nameWorking;

            SetDrawMode();
        }

        /// <summary>
        /// A texture with non-empty text gives TEXTURE_AND_TEXT, and a texture with empty text
        /// gives TEXTURE_ONLY. A null texture gives TEXT_ONLY whatever the text, so ("", null)
        /// draws a blank text button.
        /// </summary>
        void SetDrawMode()
        {
            if (text.Length > 0 && texture2D != null)
            {
                en_curentDrawMode = EN_DrawMode.TEXTURE_AND_TEXT;
            }
            else
            if (text.Length == 0 && texture2D != null)
            {
                en_curentDrawMode = EN_DrawMode.TEXTURE_ONLY;
            }
            else
            {
                en_curentDrawMode = EN_DrawMode.TEXT_ONLY;
            }
        }

        public PanelButtons.EN_NameWorking Get_en_nameWorking()
        {
            return en_nameWorking;
        }

        public void SetText(string _text)
        {
            text = _text;

            SetDrawMode();
        }

        public void SetTexture(Texture2D _texture2D)
        {
            texture2D = _texture2D;

            SetDrawMode();
        }

        /// <summary>
        /// True only on the pass in which VelvavelGUI reports PressdNow for this rect. Both texture
        /// modes use the texture-plus-text overload and pass the text even when it is empty.
        /// </summary>
        public bool Draw(Rect _rectPos)
        {
            bool returnValue = false;

            if (en_curentDrawMode == EN_DrawMode.TEXTURE_AND_TEXT || en_curentDrawMode == EN_DrawMode.TEXTURE_ONLY)
            {
                if (VelvavelGUI.GetInstance().Button(_rectPos, texture2D, text) == InputSafeInsideOnGUI.EnTouchPhase.PressdNow)
                {
                    returnValue = true;
                }
            }
            else
            if (en_curentDrawMode   == EN_DrawMode.TEXT_ONLY)
            {
                if (VelvavelGUI.GetInstance().Button(_rectPos, text) == InputSafeInsideOnGUI.EnTouchPhase.PressdNow)
                {
                    returnValue = true;
                }
            }

            return returnValue;
        }

        enum EN_DrawMode
        {
            TEXTURE_ONLY,
            TEXT_ONLY,
            TEXTURE_AND_TEXT
        }
    }

    public class ListOfMyGoogleGames_GUI2
    {
        public delegate void DelegateEmpty();
        /// <summary>
        /// Raised when the application image is pressed in the slide view, just before OnGUIMy
        /// returns GAME_ADVERTISMENT_PRESSD. Nothing is called when there are no subscribers.
        /// </summary>
        public event DelegateEmpty Event_BUTTON_PRESSD_GAME_ADVERTISMENT;

        /// <summary>
        /// PANEL_CLOSED shows only the main button, PANEL_OPENED shows the button grid, and
        /// PANEL_ADS_OPENED shows the application slide. The red cross returns either open state to
        /// PANEL_CLOSED.
        /// </summary>
        public enum EN_curentState
        {
            PANEL_CLOSED,
            PANEL_OPENED,

            PANEL_ADS_OPENED
        }

        /// <summary>
        /// OnGUIMy only ever returns GAME_ADVERTISMENT_PRESSD or NULL.
        /// </summary>
        public enum EN_Events
        {
            BUTTON_PRESSD_PANEL_TEXT,
            GAME_ADVERTISMENT_PRESSD,
            ACTIVATE_PANEL_ALL_GAMES_SLIDE_BUTTON_PRESSD,
            NULL             
        }

        /// <summary>
        /// Starts as PANEL_CLOSED, the enum's default value.
        /// </summary>
        EN_curentState en_curentState;

        /// <summary>
        /// Overwritten by GetRect_CloseRedCross on every call; because Rect is a struct, callers
        /// receive a copy.
        /// </summary>
        Rect rectCloseRedCross = new Rect(0, 0, 0, 0);

        GUIContent guiContentFor_PanelMain = new GUIContent();

        Panel_Game panel_game = new Panel_Game();

        Panel_Text panel_text = new Panel_Text();

        /// <summary>
        /// Acts only when the chat check passes. Each call raises the counter. When the list holds
        /// exactly two buttons, the second one's label is set to the incoming text, but
        /// DrawPanelButtons replaces a CHAT button's label with "+count" on each pass.
        /// </summary>
        public void SetNewText(string _in_text)
        {
            if (ListOfMyGoogleGames_Overwrite_2.IsChatEnabled ())
            {
                panel_text.SetNewText(_in_text);

                //реализация цифровок на кнопке.
                if (PanelButtons.GetI().GetList().Count == 2)
                {
                    PanelButtons.GetI().GetList()[1].SetText(_in_text);
                }
            }
        }

        /// <summary>
        /// After drawing for the current state, it runs the text timer. The early return on a game
        /// selection skips the timer for that pass. A state change made by a button press this pass
        /// is drawn from the next call onward.
        /// </summary>
        public EN_Events OnGUIMy()
        {
            switch (en_curentState)
            {
                case EN_curentState.PANEL_CLOSED:
                    // For example, if the main button is pressed on this pass, the state becomes
                    // PANEL_OPENED and the grid first appears on the next call.
                    if (DrawMainPanelAndCheckIfPressd())
                        en_curentState = EN_curentState.PANEL_OPENED;
                    break;

                case EN_curentState.PANEL_OPENED:
                    DrawIconsPanel();
                    DrawPanelButtons();
                    break;

                    case EN_curentState.PANEL_ADS_OPENED:
                    DrawIconsPanel();
                        // CLOSED and NULL results do nothing here; the only way out of this view
                        // is the red cross drawn by DrawIconsPanel.
                        switch (panel_game.DrawPanelAndCheckIfClosed_AllGamesSlide())
                        {
                            case Panel_Game.EN_returnType.GAME_SELECTED:
                                if (Event_BUTTON_PRESSD_GAME_ADVERTISMENT != null)
                                    Event_BUTTON_PRESSD_GAME_ADVERTISMENT();

                                // The state stays PANEL_ADS_OPENED, so the slide is shown again on
                                // the next pass.
                                return EN_Events.GAME_ADVERTISMENT_PRESSD;
                        }
                        break;
            }

            panel_text.CalculateTimeAndDisableTextAfterTimeFinished();

            return EN_Events.NULL;
        }

        /// <summary>
        /// Fills the screen below the top offset with the background, then draws the cross above
        /// it.
        /// </summary>
        void DrawIconsPanel()
        {
            int offsetElementsFromTop = ListOfMyGoogleGames_Overwrite_2.GetTopOffset();

            //background
            GUI.DrawTexture(new Rect(0, offsetElementsFromTop, Screen.width, Screen.height - offsetElementsFromTop), ListOfMyGoogleGamesTextures.Texture_Background);
          
            DrawButton_CloseRedCross();
        }

        /// <summary>
        /// A square of GetButtonsSize at the top-right, placed at the top offset. For example, a
        /// width of 1080 and a size of 80 give x 1000.
        /// </summary>
        Rect GetRect_CloseRedCross()
        {
            int sizeIcon = ListOfMyGoogleGames_Overwrite_2.GetButtonsSize();
            int buttonXPos = Screen.width - sizeIcon;

            rectCloseRedCross.x = buttonXPos;
            rectCloseRedCross.y = ListOfMyGoogleGames_Overwrite_2.GetTopOffset();
            rectCloseRedCross.width = sizeIcon;
            rectCloseRedCross.height = sizeIcon;

            return rectCloseRedCross;
        }

        void DrawButton_CloseRedCross()
        {
            if (VelvavelGUI.GetInstance().Button(GetRect_CloseRedCross(), ListOfMyGoogleGamesTextures.Texture_FromResources_RedCross) == InputSafeInsideOnGUI.EnTouchPhase.PressdNow)
            {
                // Either open state closes here.
                en_curentState = EN_curentState.PANEL_CLOSED;
            }
        }

        /// <summary>
        /// CHAT resets the counter and closes the panel, and MY_ADS opens the slide view. Other
        /// working names change no state here and reach only the PanelButtons override.
        /// </summary>
        void Processing_PanelsButtonPressd(PanelButtons.EN_NameWorking _en_nameWorking)
        {
            switch (_en_nameWorking)
            {
                case PanelButtons.EN_NameWorking.CHAT:
                    panel_text.ClearNewMessagesCounter();
                    en_curentState = EN_curentState.PANEL_CLOSED;
                    break;

                case PanelButtons.EN_NameWorking.MY_ADS:
                    en_curentState = EN_curentState.PANEL_ADS_OPENED;
                    break;
            }
        }

        /// <summary>
        /// Lays out the buttons left to right as squares of GetButtonsSize separated by
        /// GetPanelGameButtonsOffset, starting at x 0 and the top offset. A button wraps to a new
        /// row when it would start right of the slot next to the red cross.
        /// </summary>
        void DrawPanelButtons()
        {
            int only_width_spacesScrolled = 0;
            int spaceBetweenSquares = ListOfMyGoogleGames_Overwrite_2.GetPanelGameButtonsOffset();
            int sizeSquare = ListOfMyGoogleGames_Overwrite_2.GetButtonsSize();

            // The rightmost x at which a button may start without reaching the cross. For example,
            // with width 1080, size 80 and spacing 10, the limit is 1000 - 80 - 10 = 910.
            int xPos_forCheking = (int)GetRect_CloseRedCross().x - sizeSquare - spaceBetweenSquares;

            int ypos_actual = ListOfMyGoogleGames_Overwrite_2.GetTopOffset();

            #region Buttons drawing

            for (int index = 0; index < PanelButtons.GetI().GetList().Count; index++)
            {
                // only_width_spacesScrolled holds the x already used by earlier rows, so later
                // buttons are measured from the start of the current row.
                int xpos_actual = index * (sizeSquare + spaceBetweenSquares) - only_width_spacesScrolled;


                // With size 80, spacing 10 and a limit of 910, index 11 gives x 990, which is over
                // the limit. That button moves down one row to x 0 and the shift becomes 990, so
                // index 12 lands at 1080 - 990 = 90.
                if (xpos_actual > xPos_forCheking)
                {
                    ypos_actual += sizeSquare + spaceBetweenSquares;

                    only_width_spacesScrolled += xpos_actual;
                    xpos_actual = 0;
                }

                Rect rect = new Rect(xpos_actual, ypos_actual, sizeSquare, sizeSquare);

                if (PanelButtons.GetI().GetList()[index].Get_en_nameWorking() == PanelButtons.EN_NameWorking.CHAT)
                {
                    // The CHAT label is rebuilt every pass from the counter, e.g. "+3".
                    PanelButtons.GetI().GetList()[index].SetText("+" + panel_text.Get_newMessagesCounter().ToString());

                    if (PanelButtons.GetI().GetList()[index].Draw(rect))
                    {
                        // The PanelButtons override runs first, then the local state change. The
                        // loop still draws the remaining buttons during this pass.
                        PanelButtons.GetI().Override_PanelButtonPressd(PanelButtons.GetI().GetList()[index].Get_en_nameWorking());

                        Processing_PanelsButtonPressd(PanelButtons.GetI().GetList()[index].Get_en_nameWorking());
                    }
                }
                else
                if (PanelButtons.GetI().GetList()[index].Get_en_nameWorking() == PanelButtons.EN_NameWorking.MY_ADS)
                {
                    // Refreshed every pass. Until the list loads this is the 1x1 gray texture,
                    // drawn as a plain image below so it cannot be pressed.
                    PanelButtons.GetI().GetList()[index].SetTexture(panel_game.GetCurentApplicationTexture());

                    if (ListOfMyGoogleGames_LoadFromWWW.Instance().IsApplicationsListLoaded())
                    {
                        if (PanelButtons.GetI().GetList()[index].Draw(rect))
                        {
                            PanelButtons.GetI().Override_PanelButtonPressd(PanelButtons.GetI().GetList()[index].Get_en_nameWorking());

                            Processing_PanelsButtonPressd(PanelButtons.GetI().GetList()[index].Get_en_nameWorking());
                        }
                    }
                    else
                    {
                        GUI.DrawTexture(rect, panel_game.GetCurentApplicationTexture());
                    }
                }
                else
                if (PanelButtons.GetI().GetList()[index].Draw(rect))
                {
                    PanelButtons.GetI().Override_PanelButtonPressd(PanelButtons.GetI().GetList()[index].Get_en_nameWorking());

                    Processing_PanelsButtonPressd(PanelButtons.GetI().GetList()[index].Get_en_nameWorking());
                }
            }

            // Drawn after the grid so it appears above it.
            DrawButton_CloseRedCross();

            #endregion
        }

        /// <summary>
        /// A square at the top-left showing the current application image; pressing it opens the
        /// slide view.
        /// </summary>
        void DrawButton_GameAds()
        {
            int sizeIcon = ListOfMyGoogleGames_Overwrite_2.GetButtonsSize();
            Rect rect = new Rect(0, ListOfMyGoogleGames_Overwrite_2.GetTopOffset(), sizeIcon, sizeIcon);

            if (VelvavelGUI.GetInstance().Button(rect, panel_game.GetCurentApplicationTexture()) == InputSafeInsideOnGUI.EnTouchPhase.PressdNow)
            {
                en_curentState = EN_curentState.PANEL_ADS_OPENED;
            }
        }

        /// <summary>
        /// Checks three cases in order. If chat is enabled with fresh text, it shows "+count".
        /// Otherwise, once the list is loaded, it shows the current application image. Otherwise it
        /// shows an empty-label button. It returns true only on a press.
        /// </summary>
        bool DrawMainPanelAndCheckIfPressd()
        {
            if (ListOfMyGoogleGames_Overwrite_2.IsChatEnabled() && panel_text.IsNewText())
            {
                bool isPressed = false;

                if (VelvavelGUI.GetInstance().Button(ListOfMyGoogleGames_Overwrite_2.GetRect_MainPanel(), "+" + panel_text.Get_newMessagesCounter()) 
                    == InputSafeInsideOnGUI.EnTouchPhase.PressdNow)
                {
                    isPressed = true;
                }

                return isPressed;
            }
            else
                if (ListOfMyGoogleGames_LoadFromWWW.Instance().IsApplicationsListLoaded())
            {
                // OnGUIMy calls this only while the panel is closed, so this check passes there.
                // Any other path ends at the final false.
                if (en_curentState != EN_curentState.PANEL_OPENED)
                {
                    bool isPressed = false;

                    if (VelvavelGUI.GetInstance().Button(ListOfMyGoogleGames_Overwrite_2.GetRect_MainPanel(), panel_game.GetCurentApplicationTexture()) == InputSafeInsideOnGUI.EnTouchPhase.PressdNow)
                    {
                        isPressed = true;
                    }

                    return isPressed;
                }
            }
            else
            {
                bool isPressed = false;

                if (VelvavelGUI.GetInstance().Button(ListOfMyGoogleGames_Overwrite_2.GetRect_MainPanel(), string.Empty)
                    == InputSafeInsideOnGUI.EnTouchPhase.PressdNow)
                {
                    isPressed = true;
                }

                return isPressed;
            }

            return false;
        }

        /// <summary>
        /// Input.mousePosition counts y from the bottom, hence the subtraction from Screen.height.
        /// For example, with height 1920, panel height 50 and y 1000, 920 &gt; 50 gives true while
        /// the left button is held.
        /// </summary>
        bool MouseButtonLeft_Down_OutsideMainPanelArea()
        {
            if (Input.GetMouseButton(0))
            {
                if (Screen.height - Input.mousePosition.y > ListOfMyGoogleGames_Overwrite.GetRect_MainPanel().height)
                {
                    return true;
                }
            }

            return false;
        }

        public EN_curentState GetEN_curentState()
        {
            return en_curentState;
        }


        /// <summary>
        /// Counts incoming messages and keeps a "+count" label and a new-text flag. The flag and
        /// label expire TextPanel_HowLongToShowNewText seconds after the last message.
        /// </summary>
        class Panel_Text
        {
            bool isNewText = false;
            int newMessagesCounter = 0;

            float lastActivationTime = 0;

            GUIContent guiContent = new GUIContent(string.Empty);

            public bool IsNewText()
            {
                return isNewText;
            }

            public bool DrawSeparatePanelAndCheckIfPressd()
            {
                bool isPressed = false;

                if (VelvavelGUI.GetInstance().Button(ListOfMyGoogleGames_Overwrite.GetRect_SeparatePanel_TextPanel(), GetGuiContent().text) == InputSafeInsideOnGUI.EnTouchPhase.PressdNow)
                {
                    isPressed = true;
                }

                return isPressed;
            }

            public void CalculateTimeAndDisableTextAfterTimeFinished()
            {
                // With a limit of 4 and the last message at 10.0 s, the flag and label clear once
                // Time.time passes 14.0. The counter stays; only ClearNewMessagesCounter resets
                // it.
                if (Time.time - lastActivationTime > ListOfMyGoogleGames_Overwrite_2.TextPanel_HowLongToShowNewText)
                {
                    isNewText = false;
                    guiContent.text = string.Empty;
                }
            }

            public int Get_newMessagesCounter()
            {
                return newMessagesCounter;
            }

            public void ClearNewMessagesCounter()
            {
                newMessagesCounter = 0;
            }

            /// <summary>
            /// The incoming text itself is not kept; only the count and the time of arrival are
            /// recorded.
            /// </summary>
            public void SetNewText(string in_text)
            {
                newMessagesCounter++;

                guiContent.text = "+" + newMessagesCounter;

                isNewText = true;
                lastActivationTime = Time.time;
            }

            public GUIContent GetGuiContent()
            {
                return guiContent;
            }
        }

        /// <summary>
        /// Supplies the application image, with a gray fallback, and draws the previous/image/next
        /// slide.
        /// </summary>
        class Panel_Game
        {
            /// <summary>
            /// A 1x1 texture that the constructor fills with gray and applies once.
            /// </summary>
            Texture2D textureGray = new Texture2D(1, 1, TextureFormat.ARGB32, false);

            Rect rectAllGamesSlideLine = new Rect(0, 0, 0, 0);
            Rect rectGameAdvertisment = new Rect(0, 0, 0, 0);

            public enum EN_returnType
            {
                CLOSED,
                GAME_SELECTED,
                NULL
            }

            public Panel_Game()
            {
                Generate_textureGray();
            }

            void Generate_textureGray()
            {
                textureGray.SetPixel(0, 0, Color.gray);
                textureGray.Apply();
            }

            public bool IsApplicationsListLoaded()
            {
                return ListOfMyGoogleGames_LoadFromWWW.Instance().IsApplicationsListLoaded();
            }

            string GetCurentApplicationName()
            {
                return ListOfMyGoogleGames_Manager.GetInstance().GetCurentApplicationFromArray().name;
            }

            /// <summary>
            /// Returns the gray texture until the list is loaded, then the current application's
            /// screenTexture.
            /// </summary>
            public Texture2D GetCurentApplicationTexture()
            {
                if (ListOfMyGoogleGames_LoadFromWWW.Instance().IsApplicationsListLoaded())
                {
                    return ListOfMyGoogleGames_Manager_2.GetInstance().GetCurentApplicationFromArray().screenTexture;
                }
                else
                {
                    return textureGray;
                }
            }

            /// <summary>
            /// Draws three squares of GetBigGameImageSize, centred, one icon size below the top
            /// offset, with a quarter-size gap between them. For example, width 1080 and icon 200
            /// put the previous button at x 190, the image at 440 and next at 690. On an image
            /// press it returns GAME_SELECTED at once, skipping the next button and the label for
            /// that pass. CLOSED is never returned.
            /// </summary>
            public EN_returnType DrawPanelAndCheckIfClosed_AllGamesSlide()
            {
                int sizeIcon = ListOfMyGoogleGames_Overwrite_2.GetBigGameImageSize();
                int spaceBetweenIcons = sizeIcon / 4;
                int offsetElementsFromTop = ListOfMyGoogleGames_Overwrite_2.GetTopOffset() + sizeIcon;
                int sizeButtons = ListOfMyGoogleGames_Overwrite_2.GetButtonsSize();

                Rect rectButtonPrevious = new Rect(Screen.width / 2 - sizeIcon * 1.5f - spaceBetweenIcons, offsetElementsFromTop, sizeIcon, sizeIcon);
                Rect rectButtonNext = new Rect(Screen.width / 2 + sizeIcon / 2 + spaceBetweenIcons, offsetElementsFromTop, sizeIcon, sizeIcon);
                Rect rectButtonCurentApplicationImage = new Rect(Screen.width / 2 - sizeIcon / 2, offsetElementsFromTop, sizeIcon, sizeIcon);

                //Left
                if (VelvavelGUI.GetInstance().Button(rectButtonPrevious, "<") == InputSafeInsideOnGUI.EnTouchPhase.PressdNow)
                {
                    ListOfMyGoogleGames_Manager_2.GetInstance().PreviousApplication();
                }

                //Image
                if (VelvavelGUI.GetInstance().Button(rectButtonCurentApplicationImage, GetCurentApplicationTexture()) 
                    == InputSafeInsideOnGUI.EnTouchPhase.PressdNow)
                {
                    return EN_returnType.GAME_SELECTED;
                }

                //Right
                if (VelvavelGUI.GetInstance().Button(rectButtonNext, ">") == InputSafeInsideOnGUI.EnTouchPhase.PressdNow)
                {
                    ListOfMyGoogleGames_Manager_2.GetInstance().NextApplication();
                }

                //Label
                GUI.Label(new Rect(0, offsetElementsFromTop + sizeIcon + spaceBetweenIcons, Screen.width, sizeIcon), 
                    ListOfMyGoogleGames_Manager_2.GetInstance().GetCurentApplicationFromArray().name, ListOfMyGoogleGames_Styles_2.Label_black_center);

                return EN_returnType.NULL;
            }
        }
    }
}
