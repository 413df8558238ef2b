/*
 * Drives the local player's Animator from a fixed set of states and queues each choice for other
 * clients. PlayAnimation clears all five animator bools and then sets at most one, so at most one
 * state flag is true at a time; IDLE leaves them all false. PlayAnimationAndSendViaPhoton also
 * queues a PLAYER_ANIMATION record whose data is the enum's integer value.
 */
using UnityEngine;

namespace TALVAFEN
{
    public class TALVAFEN_PlayerAnimatorControler : MonoBehaviour
    {
        /// <summary>
        /// Sent as integers: WALK 0, IDLE 1, CLAMPING 2, HELLO 3, SLEEPING 4, RUN 5. Reordering the
        /// members changes what receivers play.
        /// </summary>
        public enum EnAnimations
        {
            WALK,
            IDLE,
            CLAMPING,
            HELLO,
            SLEEPING,
            RUN
        }

        private static TALVAFEN_PlayerAnimatorControler instance;

        public Animator animator;

        public static TALVAFEN_PlayerAnimatorControler Instance
        {
            get { return instance; }
        }

        private void Start()
        {
            // Each Start overwrites the static instance, so the last instance to start is the one
            // used.
            instance = this;
        }

        public void PlayAnimationAndSendViaPhoton(EnAnimations _enAnimation)
        {
            PlayAnimation(_enAnimation);
            SendToMarionetkaByNetwork(_enAnimation);
        }

        public void PlayAnimation(EnAnimations _enAnimations)
        {
            animator.SetBool("move", false);
            animator.SetBool("claping", false);
            animator.SetBool("hello", false);
            animator.SetBool("sleeping", false);
            animator.SetBool("run", false);
            switch (_enAnimations)
            {
                case EnAnimations.CLAMPING:
                    {
                        animator.SetBool("claping", true);
                        break;
                    }
                case EnAnimations.IDLE:
                    {
                        break;
                    }
                case EnAnimations.WALK:
                    {
                        animator.SetBool("move", true);
                        break;
                    }
                case EnAnimations.HELLO:
                    {
                        animator.SetBool("hello", true);
                        break;
                    }
                case EnAnimations.SLEEPING:
                    {
                        animator.SetBool("sleeping", true);
                        break;
                    }
                case EnAnimations.RUN:
                    {
                        animator.SetBool("run", true);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        private void SendToMarionetkaByNetwork(EnAnimations _enAnimations)
        {
            // For example, HELLO queues the record "<PLAYER_ANIMATION>%3&".
            TALVAFEN_NetworkDataSender.SendDataByType(TALVAFEN_DataSendTypes.PLAYER_ANIMATION, (int)_enAnimations + string.Empty);
        }
    }
}
