/*
 * Lets the player build a name by picking from lists, driven by OnGUIMy on each GUI pass through a
 * small state machine. The main state draws a Play button and, over the name field, a button
 * labelled with the current name. Pressing that button opens a scrolling list of localized first
 * names with meanings. A pick there opens a list of numbers from 0 to 99, and a pick in that list
 * returns to the main state. Each pick rebuilds the name in UpdatePlayerName and writes it to
 * GlobalLevelVars.Name, which saves it. Only Play, in the main state, makes OnGUIMy return true.
 */
using System.Linq;
using System;
using UnityEngine;
using PhotonForAndroid;



namespace PhotonForAndroid
{
    public class GUIEnterName3 : MonoBehaviour
    {
        private static GUIEnterName3 instance;
        /// <summary>
        /// Filled by LocalizNamesOnStart in Start, and it must be filled before any selection list
        /// draws. Its entries keep the "name@ meaning" form.
        /// </summary>
        private string[] firstNameLocalizdArray;

        const int playerNameMaxCharactersNumberCONST = 20;

        /// <summary>
        /// Starts at the main menu, and OnGUIMy moves it forward only after a pick in a list.
        /// </summary>
        private En_curentGUIState en_curentGUIState = En_curentGUIState.MAIN_MANU_OF_ENTER_NAME;

        private Texture2D textureBlack;

        private bool wasInited = false;
        // переменные которые задаются в Start - кофигурируются от размера текста 


        private int vertOffset;
        private int generallWidth;
        private int textFieldHeight;
        private int buttonHeight;



        /// <summary>
        /// UpdatePlayerName appends selectedSecondName and selectedNameIndex only when they are
        /// non-empty, each after a space.
        /// </summary>
        private string selectedFirstName = string.Empty;
        private string selectedSecondName = string.Empty;
        private string selectedNameIndex = string.Empty;
        private string playerName = string.Empty;



        /// <summary>
        /// Index buttons run from 0 up to this value minus one, so from 0 to 99.
        /// </summary>
        int maxNamesIndexCount = 100;
        /// <summary>
        /// Each list has its own helper, so each list keeps its own scrollArea and scroll state.
        /// </summary>
        NS_MyGUI.VelvavelGUINoStatic_ButtonsWordWrap velvavelGuiNoStatic_SelectFraze = new NS_MyGUI.VelvavelGUINoStatic_ButtonsWordWrap();
        NS_MyGUI.VelvavelGUINoStatic_ButtonsWordWrap velvavelGuiNoStatic_SelectIndex = new NS_MyGUI.VelvavelGUINoStatic_ButtonsWordWrap();





        private void InitedVarsInStart()
        {
            vertOffset = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(5);
            generallWidth = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(90);

            textFieldHeight = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(15);
            buttonHeight = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(15);
        }


        public static GUIEnterName3 Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject __go = new GameObject("GUIEnterName3_singletone");
                    instance = __go.AddComponent<GUIEnterName3>();
                }
                return instance;
            }
        }



        /// <summary>
        /// Localizes first, because the default-name branch reads element 0 of the chosen list.
        /// With no saved name, the first list entry becomes the name, which also writes it to
        /// GlobalLevelVars.Name. Otherwise the loaded name is used, and LoadPlayerName has already
        /// placed it in GlobalLevelVars.
        /// </summary>
        void Start()
        {
            LocalizNamesOnStart();

            string __NameLoaded = PhotonForAndroid.GlobalLevelVars.LoadPlayerName();
            if (__NameLoaded == string.Empty)
            {
                selectedFirstName = SeparateNameFromDecription(firstNameLocalizdArray[0]);
                UpdatePlayerName();
            }
            else
            {
                playerName = __NameLoaded;
            }

            InitedVarsInStart();
        }

        /// <summary>
        /// GlobalLevelVars.GenreIsMale must be set before Start runs. English selects the English
        /// lists, and any other language selects RU_NamesArray.
        /// </summary>
        void LocalizNamesOnStart()
        {
            if (GlobalLevelVars.GenreIsMale)
            {
                if (NS_Localizator_5.Localizator.GetLanguargeSelected() == NS_Localizator_5.AndroidFolderStructure.EN_LocalizationsNamesInInglshFILLD_BY_HANDS.EN)
                {
                    firstNameLocalizdArray = EN_NamesArray.GetMaleNamesFirst();
                }
                else
                {
                    firstNameLocalizdArray = RU_NamesArray.GetMaleNamesFirst();
                }
            }
            else
            {
                if (NS_Localizator_5.Localizator.GetLanguargeSelected() == NS_Localizator_5.AndroidFolderStructure.EN_LocalizationsNamesInInglshFILLD_BY_HANDS.EN)
                {
                    firstNameLocalizdArray = EN_NamesArray.GetFemaleNamesFirst();
                }
                else
                {
                    firstNameLocalizdArray = RU_NamesArray.GetFemaleNamesFirst();
                }
            }
        }



        /// <summary>
        /// Runs its body only once, guarded by wasInited, and builds a 1x1 black texture.
        /// </summary>
        void InitAutoflag()
        {
            if (!wasInited)
            {
                wasInited = true;
                textureBlack = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                textureBlack.SetPixel(0, 0, Color.black);
                textureBlack.Apply();
            }
        }






        /// <summary>
        /// For example, first name "Adam", no second name and index "7" give "Adam 7", while an
        /// empty index gives "Adam". Every call writes through the Name setter, which also saves
        /// the name to PlayerPrefs.
        /// </summary>
        void UpdatePlayerName()
        {
            playerName = selectedFirstName;
            if (selectedSecondName.Length > 0)
            {
                playerName += (" " + selectedSecondName);
            }
            if (selectedNameIndex.Length > 0)
            {
                playerName += (" " + selectedNameIndex);
            }

            PhotonForAndroid.GlobalLevelVars.Name = playerName;
        }




        /// <summary>
        /// return true if user enterd name and pressed play button     - in this case save playerName into singleton
        /// </summary>
        /// <returns></returns>
        public bool OnGUIMy()
        {
            ScreenPersantage_v1f1.ScreenPersentage.AdaptFontSize();  // по умолчанию устанавливаем нужный размер шрифтов если не переопределять

            InitAutoflag();

            bool __retBool = false;

            // The two list states move to their next state only when a list entry is pressed, and
            // SELECT_SECOND_NAME draws nothing.
            switch (en_curentGUIState)
            {
                case En_curentGUIState.MAIN_MANU_OF_ENTER_NAME:
                    __retBool = Processing_MainEnterNameMenu();
                    break;


                case En_curentGUIState.SELECT_FIRST_NAME:
                    if (Processing_FirstNameSelection())
                    {
                        en_curentGUIState = En_curentGUIState.SELECT_NAME_INDEX;
                    }
                    break;

                case En_curentGUIState.SELECT_SECOND_NAME:
                    break;
                case En_curentGUIState.SELECT_NAME_INDEX:
                    if (Processing_IndexSelection())
                    {
                        en_curentGUIState = En_curentGUIState.MAIN_MANU_OF_ENTER_NAME;
                    }
                    break;
            }




            return __retBool;
        }



        /// <summary>
        /// Uses a bottom-up layout: Play sits at the bottom, and the name row sits one vertOffset
        /// above it.
        /// </summary>
        bool Processing_MainEnterNameMenu()
        {
            bool __retBool = false;

            GUI.Box(new Rect(0, NS_AdMobVelvavel.AdsSizeHelper.Banner_HEIGHT_PIXELS, Screen.width, Screen.height - NS_AdMobVelvavel.AdsSizeHelper.Banner_HEIGHT_PIXELS), string.Empty);

            int __downOffsetPixeles = Screen.height - vertOffset - buttonHeight;


            Rect __rect = new Rect(Screen.width / 2 - generallWidth / 2, __downOffsetPixeles, generallWidth, buttonHeight);
            if (NS_MyGUI.VelvavelGUIStatic.ButtonShowStates(__rect, NS_Localizator_5.Localizator.I.String(LE_XML_common.PLAY), TextAnchor.MiddleCenter, false) == NS_MyGUI.VelvavelGUIStatic.EnButtonState.UP_ON_DOWN_RECT)
            {
                EnterNameBase.Instance().NameWasEntered = true;
                __retBool = true;
                // The Name setter has already saved the same value under "playerName", the key
                // LoadPlayerName reads. This line writes a second copy under a key with different
                // letter case.
                PlayerPrefs.SetString("PlayerNAme", GlobalLevelVars.Name);
            }


            __downOffsetPixeles -= (vertOffset + textFieldHeight);
            Rect __textFieldRect = new Rect(Screen.width / 2 - generallWidth / 2, __downOffsetPixeles, generallWidth, textFieldHeight);

            // Assigning through the setter writes PlayerPrefs on every GUI pass, and the typed
            // text is not filtered here.
            GlobalLevelVars.Name = GUI.TextField(__textFieldRect, GlobalLevelVars.Name);

            // This button covers the same rectangle as the text field and is drawn after it, so
            // its label, playerName, is what the player sees. Pressing it opens the first-name
            // list.
            if (GUI.Button(__textFieldRect, playerName))
            {
                en_curentGUIState = En_curentGUIState.SELECT_FIRST_NAME;
            }


            return __retBool;
        }

        #region < Алгоритмы выбора и скроллы >

        /// <summary>
        /// Lays out one button per list entry inside a scroll view that sits below the banner and a
        /// strip one chat line high, stacking the buttons top to bottom. Returns true when an entry
        /// was pressed in this pass, after storing that entry's name part.
        /// </summary>
        bool Processing_FirstNameSelection()
        {
            int __subtitlesHeightDinamic = MyChat_Settings.SmallChatLineHeightGet();

            bool __retBool = false;


            int __lineNamePositionXPixel = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(90);
            int __verticalOffsetButtonsPixele = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(2);

            int __offsetStartScroll_Y_pixel = 0;

            Rect __scrollPosition_Canvas = new Rect(
                0,
                NS_AdMobVelvavel.AdsSizeHelper.Banner_HEIGHT_PIXELS + __subtitlesHeightDinamic,
                ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(100),
                Screen.height - NS_AdMobVelvavel.AdsSizeHelper.Banner_HEIGHT_PIXELS - __subtitlesHeightDinamic);


            velvavelGuiNoStatic_SelectFraze.BeginScrolView(__scrollPosition_Canvas);
            foreach (string line in firstNameLocalizdArray)
            {
                // An entry without '@' logs an error and then throws at index 1, since Split
                // leaves only one element.
                string[] __splitedNameArr = line.Split('@');
                if (__splitedNameArr.Length != 2)
                    UnityEngine.Debug.LogError("Velvavel: splitedAnmeArr.Length != 2");

                // Shows the name above its meaning, and the meaning keeps the space that follows
                // '@'.
                string __localizedString = __splitedNameArr[0]
                    + "\n"
                    + __splitedNameArr[1];


                var __button_2strings_Info = velvavelGuiNoStatic_SelectFraze.ButtonScrollAdapted_HorAutoscale
                (
                    0,
                    __offsetStartScroll_Y_pixel,
                    __lineNamePositionXPixel,
                    __localizedString,
                    TextAnchor.UpperLeft,
                    false
                    );

                if (__button_2strings_Info.Pressd)
                {
                    __retBool = true;

                    selectedFirstName = __splitedNameArr[0];
                    UpdatePlayerName();
                }

                // The next button starts below this one: with 60-pixel buttons and a 20-pixel gap,
                // the buttons sit at 0, 80, 160 and so on.
                __offsetStartScroll_Y_pixel += (int)(__button_2strings_Info.ButtonSize_dependentFromTextSize.y + __verticalOffsetButtonsPixele);
            }

            // Records the total stacked height from this pass as the content size of the scroll
            // area.
            velvavelGuiNoStatic_SelectFraze.scrollArea = new Vector2(0, __offsetStartScroll_Y_pixel);

            // Must balance BeginScrolView above within the same pass.
            GUI.EndScrollView();


            __offsetStartScroll_Y_pixel = 0;
            return __retBool;
        }



        /// <summary>
        /// Uses the same scroll layout as the first-name list, but draws maxNamesIndexCount numeric
        /// buttons.
        /// </summary>
        bool Processing_IndexSelection()
        {
            int __subtitlesHeightDinamic = MyChat_Settings.SmallChatLineHeightGet();
            bool __retBool = false;


            int __lineNamePositionXPixel = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(90);
            int __verticalOffsetButtonsPixele = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(2);

            int __offsetStartScroll_Y_pixel = 0;


            Rect __scrollPosition_Canvas = new Rect(
                0,
                NS_AdMobVelvavel.AdsSizeHelper.Banner_HEIGHT_PIXELS + __subtitlesHeightDinamic,
                ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(100),
                Screen.height - NS_AdMobVelvavel.AdsSizeHelper.Banner_HEIGHT_PIXELS - __subtitlesHeightDinamic);


            velvavelGuiNoStatic_SelectIndex.BeginScrolView(__scrollPosition_Canvas);

            for (int i = 0; i < maxNamesIndexCount; i++)
            {
                string __localizedString = i.ToString();



                NS_MyGUI.VelvavelGUINoStatic_ButtonsWordWrap.ButtonScrollAdapted_Return __button_2strings_Info = velvavelGuiNoStatic_SelectIndex.ButtonScrollAdapted_HorAutoscale(
                    0,
                    __offsetStartScroll_Y_pixel,
                    __lineNamePositionXPixel,
                    __localizedString,
                    TextAnchor.UpperLeft,
                    false
                    );

                if (__button_2strings_Info.Pressd)
                {
                    __retBool = true;

                    selectedNameIndex = __localizedString;
                    // Picking 0 clears the index, so the name carries no number, while picking 12
                    // turns "Adam" into "Adam 12".
                    if (i == 0)
                    {
                        selectedNameIndex = string.Empty;
                    }

                    UpdatePlayerName();
                }

                __offsetStartScroll_Y_pixel += (int)(__button_2strings_Info.ButtonSize_dependentFromTextSize.y + __verticalOffsetButtonsPixele);
            }

            velvavelGuiNoStatic_SelectIndex.scrollArea = new Vector2(0, __offsetStartScroll_Y_pixel);

            GUI.EndScrollView();
            __offsetStartScroll_Y_pixel = 0;
            return __retBool;
        }




        /// <summary>
        /// Returns the text before '@', so "Aaron@ Enlightened" gives "Aaron". Without '@' it logs
        /// an error and returns the whole string, since Split then yields a single element.
        /// </summary>
        string SeparateNameFromDecription(string _namePlusDesctiption)
        {
            string[] __splitedNameArr = _namePlusDesctiption.Split('@');
            if (__splitedNameArr.Length != 2)
                UnityEngine.Debug.LogError("Velvavel: splitedAnmeArr.Length != 2");

            return __splitedNameArr[0];
        }
        #endregion

        //***************  резервное
        string DeleteNoLettersOrDigits(string _inString)
        {
            // Keeps letters, digits and whitespace.
            return new string((from c in _inString
                               where char.IsLetterOrDigit(c) || char.IsWhiteSpace(c)
                               select c).ToArray());
        }
        string DeleteNoLettersNoDigitsAndSpaces(string _inString)
        {
            // Keeps letters and digits only, dropping spaces as well.
            return new string((from c in _inString
                               where char.IsLetterOrDigit(c)
                               select c).ToArray());
        }



        /// <summary>
        /// SELECT_SECOND_NAME has a case in OnGUIMy, but that case draws nothing.
        /// </summary>
        private enum En_curentGUIState
        {
            MAIN_MANU_OF_ENTER_NAME,
            SELECT_FIRST_NAME,
            SELECT_SECOND_NAME,
            SELECT_NAME_INDEX,
        }

    }
}
