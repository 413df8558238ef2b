/*
 * A stronger pickup than EnergyBall: one touch by "Player" grows the wings two steps and asks the
 * ad instance to show an ad. The ball starts hidden, because Start calls Deactivate. It reappears
 * only when both conditions hold: more than 15 seconds have passed since it was hidden, and the ad
 * reports that it is loaded.
 */
using Photon;
using UnityEngine;

namespace TALVAFEN
{
    public class EnergyBallAdd : Photon.MonoBehaviour
    {
        Transform transformMy;
        Renderer rendererMy;
        Collider colliderMy;
        float deactivateTime = 0;
        int resetTime = 15;
        bool isActive = true;//начтально по включению. Должен быть выключен

        // Use this for initialization
        void Start()
        {
            transformMy = transform;
            rendererMy = GetComponent<Renderer>();
            colliderMy = GetComponent<Collider>();
            Deactivate();
        }

        void FixedUpdate()
        {
            if (!isActive)
            {
                // If the ad never loads, the ball stays hidden however long it waits.
                if (Time.time - deactivateTime > resetTime && NS_AdMobVelvavel.AdMobInterstitional.Instance.IsLoaded)
                {
                    Activate();
                }
            }
        }




        void OnTriggerEnter(Collider other)
        {
            if (other.name == "Player")
            {
                Deactivate();
                // Each call runs one full growth step, so two calls give twice the gain of
                // EnergyBall.
                WingsManager.Instance.IncreaseSizeAndAllOther();
                WingsManager.Instance.IncreaseSizeAndAllOther();
                NS_AdMobVelvavel.AdMobInterstitional.Instance.ShowAdIfLoaded();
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
