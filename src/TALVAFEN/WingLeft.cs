/*
 * One wing's visuals. InitLocal caches the renderer, the transform and the starting local angles,
 * and must run before the methods that use those cached references. Rotation flaps the wing around
 * its local Y axis and reverses at fixed angle bounds, ResetRotation returns it to the cached
 * start pose, and InitInstance publishes the static Instance. Size is a uniform scale, set through
 * either Init or ChangeSize.
 */
using UnityEngine;
using UnityEngine.UI;
using TALVAFEN;

//Manager that control wings
namespace TALVAFEN
{
    public class WingLeft : MonoBehaviour
    {
        private static WingLeft instance;
        float hidedTransparency = 177f/255f;
        int rotateDirection = -1;

        Material materialMy;
        bool visible = true;
        Vector3 startLocalEuler = new Vector3();
        Transform transformMy;
        Renderer rendererMy;


        public static WingLeft Instance
        {
            get
            {
                return instance;
            }
        }

        public void InitLocal()
        {
            rendererMy = GetComponent<Renderer>();
            transformMy = transform;
            materialMy = GetComponent<Renderer>().material;
            startLocalEuler = transformMy.localEulerAngles;
        }


        public void InitInstance()
        {//Single one Manager          
            instance = this;
        }

        /// <summary>
        /// Uses transform directly rather than the cached one, so it works before InitLocal.
        /// </summary>
        public void Init(float startSize)
        {
            transform.localScale = new Vector3(startSize, startSize, startSize);
        }

        public float GetLocalEulerY()
        {
            return transformMy.localEulerAngles.y;
        }

        public void SetLocalEulerY(float _angleY)
        {
            transformMy.localEulerAngles = new Vector3(transformMy.localEulerAngles.x, _angleY, transformMy.localEulerAngles.z);
        }

        public void ResetRotation()
        {
            transformMy.localEulerAngles = startLocalEuler;
        }

        public void ChangeSize(float _size)
        {
            transformMy.localScale = new Vector3(_size, _size, _size);
        }

        /// <summary>
        /// Only the renderer is toggled; rotation and scale keep updating while the wing is hidden.
        /// </summary>
        public void HideUnhide()
        {
            visible = !visible;
            rendererMy.enabled = visible;
        }

        /// <summary>
        /// The step is wingSpeed * deltaTime degrees: 400 at 0.02 s is 8 degrees per frame. The
        /// wing starts turning negatively and wraps below 360, and localEulerAngles.y always reads
        /// within 0 to 360. It flips to positive once y lies in [200, 320) and back to negative
        /// above 359 or below 200, so it swings roughly between 320 and 360. The two range tests
        /// never overlap, so the order of the checks does not matter.
        /// </summary>
        public void Rotation(float wingSpeed)
        {

            transformMy.Rotate(0, rotateDirection * wingSpeed * Time.deltaTime, 0, Space.Self);
            if (transformMy.localEulerAngles.y < 320)
            {

                if (transformMy.localEulerAngles.y >= 200)
                {
                    rotateDirection = 1;
                }
            }
            if (transformMy.localEulerAngles.y > 359 || transformMy.localEulerAngles.y < 200)
            {
                rotateDirection = -1;
            }
        }

    }
}
