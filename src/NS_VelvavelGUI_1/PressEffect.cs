using System.Collections.Generic;
using UnityEngine;

namespace NS_VelvavelGUI_1
{
    /// <summary>
    /// The picture that grows out of a pressed button: each frame it widens by its step on every
    /// side, and it is gone once it has grown to twice the button's size.
    /// </summary>
    public class PressEffect
    {
        public static List<PressEffect> PressEffectList = new List<PressEffect>();

        private Rect rect;
        private readonly Rect startRect;
        private readonly Texture2D texture;
        private readonly float growStepPX;

        public PressEffect(Rect _rect, Texture2D _texture, float _growStepPX)
        {
            rect = _rect;
            startRect = _rect;
            texture = _texture;
            growStepPX = _growStepPX;
        }

        public static void DrawEffectprocessing_Press()
        {
            foreach (PressEffect effect in PressEffectList)
            {
                GUI.DrawTexture(effect.rect, effect.texture);
            }
        }

        public static void SizeProcessing()
        {
            foreach (PressEffect effect in PressEffectList)
            {
                effect.rect = new Rect(effect.rect.x - effect.growStepPX, effect.rect.y - effect.growStepPX,
                                       effect.rect.width + effect.growStepPX * 2, effect.rect.height + effect.growStepPX * 2);
            }
            PressEffectList.RemoveAll(effect => effect.rect.width >= effect.startRect.width * 2 && effect.rect.height >= effect.startRect.height * 2);
        }
    }
}
