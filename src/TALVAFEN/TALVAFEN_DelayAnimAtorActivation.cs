/*
 * Toggles the assigned animator on at start, off after 0.1 s and on again after 1 s, logging each
 * switch. The strings given to Invoke must match the private method names.
 */
using UnityEngine;

namespace TALVAFEN
{
    public class TALVAFEN_DelayAnimAtorActivation : MonoBehaviour
    {
        public Animator animaotorToAct;
        // Use this for initialization
        void Start()
        {
            EnableAnimator();
            Invoke("DisableAnimator", 0.1f);
            Invoke("EnableAnimator", 1.0f);
        }

        private void EnableAnimator()
        {
            Debug.Log("anabled");
            animaotorToAct.enabled = true;
        }
        private void DisableAnimator()
        {
            Debug.Log("disabled");
            animaotorToAct.enabled = false;
        }


        // Update is called once per frame
        void Update()
        {

        }
    }
}
