using UnityEngine;

namespace timekiller_SKY_PATH
{
    /// <summary>
    /// Has no behaviour; it can only be used as a marker component.
    /// </summary>
    public class PlaneManager : MonoBehaviour
    {
        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}
