/*
 * Deactivates its own GameObject once a collider named "Player" stops touching it.
 */
using UnityEngine;

namespace timekiller_SKY_PATH
{
    public class DeactivateOnNoCollisionExit : MonoBehaviour
    {
        private void Start()
        {
        }

        private void Update()
        {
        }

        private void OnCollisionExit(Collision other)
        {
            // Matches on the object name that TALVAFEN_InitServer gives the spawned player.
            if (other.collider.name == "Player")
            {
                gameObject.SetActive(false);
            }
        }
    }
}
