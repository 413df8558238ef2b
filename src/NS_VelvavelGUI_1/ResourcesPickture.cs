/*
 * Loads three textures once, in the static constructor, by passing resource names to
 * ResoursesPicktureStaticbase.Load, and hands them out through getters. The static constructor
 * runs before the first getter call, so the textures load on first use and every caller shares
 * them, including VelvavelGUI's default buttons.
 */
using UnityEngine;

//Simple static library without MonoBehavior

namespace NS_VelvavelGUI_1
{
    public static class ResourcesPickture
    {
        private static Texture2D button_normal_private;

        private static Texture2D button_pressd_effect_private;

        private static Texture2D previous_level_private;

        //Singl
        static ResourcesPickture()
        {
            ResoursesPicktureStaticbase.Load(out button_normal_private, "button_normal");
            ResoursesPicktureStaticbase.Load(out button_pressd_effect_private, "button_pressd_effect");
            ResoursesPicktureStaticbase.Load(out previous_level_private, "previous_level");
        }

        //get/set - keeper functions-----------------------------------------------------------------
        public static Texture2D Get_button_normal()
        {
            return button_normal_private;
        }

        public static Texture2D Get_button_pressd_effect()
        {
            return button_pressd_effect_private;
        }

        public static Texture2D previous_level()
        {
            return previous_level_private;
        }
    }
}
