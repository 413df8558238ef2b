/*
 * The right wing's counterpart of WingLeft, with the same caching, sizing, reset and visibility
 * toggles, but flapping over its own angle range. InitLocal must run first, because the other
 * methods use the cached transform and renderer. InitInstance publishes the static Instance.
 */
using UnityEngine;

//Manager that control wings
namespace TALVAFEN
{
    public class WingRight : MonoBehaviour
    {
        private static WingRight instance;

        float hidedTransparency = 177f / 255f;
        /// <summary>
        /// Stores the local Y angle used for the hidden pose.
        /// </summary>
        float hidedLocalEulerY = 0.0f;

        int rotateDirection = 1;
        Material materialMy;
        bool visible = true;
        Vector3 startLocalEuler = new Vector3();
        Transform transformMy;
        Renderer rendererMy;

        public static WingRight Instance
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

        public float GetLocalEulerY()
        {
            return transformMy.localEulerAngles.y;
        }

        public void SetLocalEulerY(float _angleY)
        {
            transformMy.localEulerAngles = new Vector3(transformMy.localEulerAngles.x, _angleY, transformMy.localEulerAngles.z);
        }

        public void InitInstance()
        {//Single one Manager          
            instance = this;
        }

        /// <summary>
        /// Sets the scale through transform directly, so it does not depend on InitLocal.
        /// </summary>
        public void Init(float startSize)
        {
            transform.localScale = new Vector3(startSize, startSize, startSize);
        }

        public void ChangeSize(float _size)
        {
            transformMy.localScale = new Vector3(_size, _size, _size);
        }

        public void ResetRotation()
        {
            transformMy.localEulerAngles = startLocalEuler;
        }

        /// <summary>
        /// Flips the flag and applies it to the renderer only.
        /// </summary>
        public void HideUnhide()
        {
            visible = !visible;
            rendererMy.enabled = visible;
        }

        /// <summary>
        /// The wing turns positively first and reverses above 219 degrees, then turns positive
        /// again below 180, so it flaps between about 180 and 220. At 400 speed and 0.02 s,
        /// 8-degree steps can overshoot: 215 becomes 223 before the flip. A start angle below 180
        /// keeps it turning up until it passes 219.
        /// </summary>
        public void Rotation(float wingSpeed)
        {
            transformMy.Rotate(0, rotateDirection * wingSpeed * Time.deltaTime, 0, Space.Self);
            if (transformMy.localEulerAngles.y < 180)
            {
                rotateDirection = 1;
            }

            if (transformMy.localEulerAngles.y > 219)
            {
                rotateDirection = -1;
            }
        }
    }
}
