/*
 * Sits on each gender variant of a player model. Apply hides the variant whose isMashMale differs
 * from the chosen gender. For the matching variant, it enables and initialises its WingsManager,
 * hands that manager and its Animator to the player controllers, and sets the wing size. The
 * component then destroys itself, so Apply takes effect once per variant.
 */
using UnityEngine;

namespace TALVAFEN
{
    public class TALVAFEN_GenreApply : MonoBehaviour
    {
        public TALVAFEN_PlayerControll playerControll;
        public TALVAFEN_PlayerAnimatorControler playerAnimatorController;
        public Animator animatorThis;

        public WingsManager wingsManagerThis;

        public bool isMashMale = true;

        public void Apply(bool globalLVarIsMale)
        {
            if (globalLVarIsMale && !isMashMale || !globalLVarIsMale && isMashMale)
            {
                gameObject.SetActive(false);
            }

            if (globalLVarIsMale && isMashMale || !globalLVarIsMale && !isMashMale)
            {
                wingsManagerThis.enabled = true;
                wingsManagerThis.Init();
                playerControll.windManager = wingsManagerThis;
                playerAnimatorController.animator = animatorThis;
                playerControll.InitWingSize();
            }
            Destroy(this);
        }

        private void Update()
        {
        }
    }
}
