/*
 * At start, sets its parent's active state from activeOnStart. When a collider tagged "Player"
 * enters its trigger, it activates the configured next object.
 */
using UnityEngine;

namespace timekiller_SKY_PATH
{
    public class TrigerOpenNext_sky_path : MonoBehaviour
    {
        [SerializeField]
        private GameObject nextGoToActivate;

        [SerializeField]
        private bool activeOnStart;

        private void Start()
        {
            // Needs a parent. When activeOnStart is false, this object is hidden along with its
            // parent.
            transform.parent.gameObject.SetActive(activeOnStart);
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Player" && nextGoToActivate != null)
            {
                nextGoToActivate.SetActive(true);
            }
        }
    }
}
