/*
 * Provides immediate-mode buttons for OnGUI code through a singleton component created on demand.
 * Every Button overload calls Button_work. Button_work draws the normal texture over the rect and
 * asks InputSafeInsideOnGUI for the touch phase inside that rect. On PressdNow it queues a
 * PressEffect carrying the pressed texture. Overloads that take text then draw a centered label on
 * top with the shared Styles style. Overloads that omit textures use ResourcesPickture's images.
 * The component's own OnGUI draws the queued effects at GUI.depth 0 and its Update advances their
 * sizes.
 */
using UnityEngine;

namespace NS_VelvavelGUI_1
{
    public class VelvavelGUI : MonoBehaviour
    {
        //buttons - normal state, presssed
        //background
        //label

        //["ResoursesPicktureStaticbase" - uses in static class to load picture files from "Resources" folder-------------------------------------
        //]

        //["Styles" - uses to configure text GUI.Label fonts styles - style library-------------------------------------
        //  labelCenterAlign
        //]

        //["ResourcesPickture" - uses to work with resourse pictures-------------------------------------
        //]

        //["PressEffect" - ["PressEffectList" uses to make effect when pressing on GUI element] -------------------------------------
        //]

        //input--------------------------------------------------------------
        //  InputSafeInsideOnGUI.Pressd

        //buttons - all possible methods-------------------------------------------------------
        //[
        //  Button(Rect _rect)
        //
        //  Button(Rect _rect, string _in_text)                
        //      (Color _in_fontColor)
        //      (                  int _in_fontSize)
        //      (Color _in_fontColor,   int _in_fontSize)
        //
        //  Button(Rect _rect, Texture2D _imageNormal)
        //
        //  Button(Rect _rect, Texture2D _imageNormal,                                      string _in_text)
        //      (                                                                   Color _in_fontColor)
        //      (                                                                                            int _in_fontSize)
        //      (                                                                   Color _in_fontColor,                             int _in_fontSize)
        //  
        //  Button(Rect _rect, Texture2D _imageNormal, Texture2D _in_imagePressd,           string _in_text)
        //      (                                                                   Color _in_fontColor)
        //      (                                                                                            int _in_fontSize)
        //      (                                                                   Color _in_fontColor,                             int _in_fontSize)
        //]

        //singleton - no control via inspector
        private static VelvavelGUI instance;

        //singleton
        public static VelvavelGUI GetInstance()
        {
            // The first call builds a GameObject named S_VelvavelGUI and adds the component, so no
            // scene setup is needed. instance is assigned only here, so a VelvavelGUI placed in a
            // scene by hand isn't picked up. If the created object is destroyed, for instance on
            // scene load, Unity's overloaded == makes instance compare as null and a new one is
            // built.
            if (instance == null)
            {
                GameObject goS_VelvavelGUI = new GameObject("S_VelvavelGUI");
                instance = goS_VelvavelGUI.AddComponent<VelvavelGUI>();
            }

            return instance;
        }

        //Public Calls-------------------------------------------------------------------------------------------------
        public InputSafeInsideOnGUI.EnTouchPhase Button(Rect _rect)
        {
            // No texture given, so the shared normal and pressed images from ResourcesPickture are
            // used.
            return Button_work(_rect, ResourcesPickture.Get_button_normal(), ResourcesPickture.Get_button_pressd_effect());
        }


        public InputSafeInsideOnGUI.EnTouchPhase Button(Rect _rect, string _in_text)
        {
            // The texture is drawn and the result taken first; the label then goes on top and
            // doesn't affect the returned phase.
            InputSafeInsideOnGUI.EnTouchPhase res = Button_work(_rect, ResourcesPickture.Get_button_normal(), ResourcesPickture.Get_button_pressd_effect());
            // Default style: white text at the default size derived from millimeters.
            GUI.Label(_rect, _in_text, Styles.GetStyleLabelCenterAlign());
            return res;
        }

        public InputSafeInsideOnGUI.EnTouchPhase Button(Rect _rect, string _in_text, Color _in_fontColor)
        {
            InputSafeInsideOnGUI.EnTouchPhase res = Button_work(_rect, ResourcesPickture.Get_button_normal(), ResourcesPickture.Get_button_pressd_effect());
            // The color-only overload uses the default font size, because Styles sets the size on
            // every call.
            GUI.Label(_rect, _in_text, Styles.GetStyleLabelCenterAlign(_in_fontColor));
            return res;
        }

        public InputSafeInsideOnGUI.EnTouchPhase Button(Rect _rect, string _in_text, int _in_fontSize)
        {
            InputSafeInsideOnGUI.EnTouchPhase res = Button_work(_rect, ResourcesPickture.Get_button_normal(), ResourcesPickture.Get_button_pressd_effect());
            // The size-only overload resets the color to white.
            GUI.Label(_rect, _in_text, Styles.GetStyleLabelCenterAlign(_in_fontSize));
            return res;
        }

        public InputSafeInsideOnGUI.EnTouchPhase Button(Rect _rect, string _in_text, Color _in_fontColor, int _in_fontSize)
        {
            InputSafeInsideOnGUI.EnTouchPhase res = Button_work(_rect, ResourcesPickture.Get_button_normal(), ResourcesPickture.Get_button_pressd_effect());
            GUI.Label(_rect, _in_text, Styles.GetStyleLabelCenterAlign(_in_fontColor,_in_fontSize));
            return res;
        }

        public InputSafeInsideOnGUI.EnTouchPhase Button(Rect _rect, Texture2D _imageNormal)
        {
            // Custom normal image, with the shared pressed image from ResourcesPickture.
            return Button_work(_rect, _imageNormal, ResourcesPickture.Get_button_pressd_effect());
        }

        public InputSafeInsideOnGUI.EnTouchPhase Button(Rect _rect, Texture2D _imageNormal, string _in_text)
        {
            InputSafeInsideOnGUI.EnTouchPhase res = Button_work(_rect, _imageNormal, ResourcesPickture.Get_button_pressd_effect());
            GUI.Label(_rect, _in_text, Styles.GetStyleLabelCenterAlign());
            return res;
        }

        public InputSafeInsideOnGUI.EnTouchPhase Button(Rect _rect, Texture2D _imageNormal, string _in_text, Color _in_fontColor)
        {
            InputSafeInsideOnGUI.EnTouchPhase res = Button_work(_rect, _imageNormal, ResourcesPickture.Get_button_pressd_effect());
            GUI.Label(_rect, _in_text, Styles.GetStyleLabelCenterAlign(_in_fontColor));
            return res;
        }

        public InputSafeInsideOnGUI.EnTouchPhase Button(Rect _rect, Texture2D _imageNormal, string _in_text, int _in_fontSize)
        {
            InputSafeInsideOnGUI.EnTouchPhase res = Button_work(_rect, _imageNormal, ResourcesPickture.Get_button_pressd_effect());
            GUI.Label(_rect, _in_text, Styles.GetStyleLabelCenterAlign(_in_fontSize));
            return res;
        }

        public InputSafeInsideOnGUI.EnTouchPhase Button(Rect _rect, Texture2D _imageNormal, string _in_text, Color _in_fontColor, int _in_fontSize)
        {
            InputSafeInsideOnGUI.EnTouchPhase res = Button_work(_rect, _imageNormal, ResourcesPickture.Get_button_pressd_effect());
            GUI.Label(_rect, _in_text, Styles.GetStyleLabelCenterAlign(_in_fontColor, _in_fontSize));
            return res;
        }

        public InputSafeInsideOnGUI.EnTouchPhase Button(Rect _rect, Texture2D _imageNormal, Texture2D _in_imagePressd)
        {
            // Both images come from the caller; nothing from ResourcesPickture is used.
            return Button_work(_rect, _imageNormal, _in_imagePressd);
        }

        public InputSafeInsideOnGUI.EnTouchPhase Button(Rect _rect, Texture2D _imageNormal, Texture2D _in_imagePressd, string _in_text)
        {
            InputSafeInsideOnGUI.EnTouchPhase res = Button_work(_rect, _imageNormal, _in_imagePressd);
            GUI.Label(_rect, _in_text, Styles.GetStyleLabelCenterAlign());
            return res;
        }

        public InputSafeInsideOnGUI.EnTouchPhase Button(Rect _rect, Texture2D _imageNormal, Texture2D _in_imagePressd, string _in_text, Color _in_fontColor)
        {
            InputSafeInsideOnGUI.EnTouchPhase res = Button_work(_rect, _imageNormal, _in_imagePressd);
            GUI.Label(_rect, _in_text, Styles.GetStyleLabelCenterAlign(_in_fontColor));
            return res;
        }

        public InputSafeInsideOnGUI.EnTouchPhase Button(Rect _rect, Texture2D _imageNormal, Texture2D _in_imagePressd, string _in_text, int _in_fontSize)
        {
            InputSafeInsideOnGUI.EnTouchPhase res = Button_work(_rect, _imageNormal, _in_imagePressd);
            GUI.Label(_rect, _in_text, Styles.GetStyleLabelCenterAlign(_in_fontSize));
            return res;
        }

        public InputSafeInsideOnGUI.EnTouchPhase Button(Rect _rect, Texture2D _imageNormal, Texture2D _in_imagePressd, string _in_text, Color _in_fontColor, int _in_fontSize)
        {
            InputSafeInsideOnGUI.EnTouchPhase res = Button_work(_rect, _imageNormal, _in_imagePressd);
            GUI.Label(_rect, _in_text, Styles.GetStyleLabelCenterAlign(_in_fontColor, _in_fontSize));
            return res;
        }



        //My onGUI call-------------------------------------------------------------------------------------------------
        private void OnGUI()
        {
            // Unity draws OnGUI with a lower depth on top of OnGUI with a higher depth, so effects
            // at 0 draw over GUI whose depth is greater.
            GUI.depth = 0;

            // Press effects are drawn in this component's own OnGUI, apart from the OnGUI that
            // called Button.
            PressEffect.DrawEffectprocessing_Press();
        }


        //Monobehavior functions-------------------------------------------------------------------------------------------------
        private void Update()
        {
            // Sizes advance in Update, once per frame, whereas OnGUI can run several times per
            // frame for layout and input events.
            PressEffect.SizeProcessing();
        }

        //private work functions-------------------------------------------------------------------------------------------------
        private InputSafeInsideOnGUI.EnTouchPhase Button_work(Rect _rect, Texture2D _imageNormal, Texture2D _in_imagePressd)
        {
            // Drawn before the input check, so the button shows on every OnGUI pass whatever the
            // touch phase is.
            GUI.DrawTexture(_rect, _imageNormal);

            // The phase for this rect is returned unchanged, so the caller decides what each phase
            // means.
            InputSafeInsideOnGUI.EnTouchPhase res = InputSafeInsideOnGUI.GetInstance().Pressd(_rect);
            if (res == InputSafeInsideOnGUI.EnTouchPhase.PressdNow)
            {
                // Queued only for the PressdNow phase, not for the other phases Pressd can return;
                // 15f goes to the PressEffect constructor as given.
                PressEffect.PressEffectList.Add(new PressEffect(_rect, _in_imagePressd, 15f));
            }
            return res;
        }
    }
}
