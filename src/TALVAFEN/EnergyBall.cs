/*
 * A pickup that hides itself when an object named "Player" enters its trigger and grows the wings
 * one step through WingsManager. It turns its collider and renderer off together, and FixedUpdate
 * turns them back on once more than resetTime seconds have passed. Start caches the components
 * that Activate and Deactivate use.
 */
using Photon;
using UnityEngine;

namespace TALVAFEN
{
    public class EnergyBall : Photon.MonoBehaviour
    {
        Transform transformMy;
        Renderer rendererMy;
        Collider colliderMy;
        /// <summary>
        /// Time.time of the last Deactivate, compared against resetTime while the ball is hidden.
        /// </summary>
        float deactivateTime = 0;
        int resetTime = 60;
        bool isActive = true;

        // Use this for initialization
        void Start()
        {
            transformMy = transform;
            rendererMy = GetComponent<Renderer>();
            colliderMy = GetComponent<Collider>();
        }

        void FixedUpdate()
        {
            if (!isActive)
            {
                // The test is strict: a ball hidden at 10 s comes back on the first fixed step
                // after 70 s.
                if (Time.time - deactivateTime > resetTime)
                {
                    Activate();
                }
            }
        }




        void OnTriggerEnter(Collider other)
        {
            // The match is by object name, not by tag.
            if (other.name == "Player")
            {
                Deactivate();
                WingsManager.Instance.IncreaseSizeAndAllOther();

                
            }
        }

        public void Activate()
        {
            isActive = true;
            colliderMy.enabled = true;
            rendererMy.enabled = true;
        }

        public void Deactivate()
        {
            deactivateTime = Time.time;
            isActive = false;
            colliderMy.enabled = false;
            rendererMy.enabled = false;
        }
    }
}
