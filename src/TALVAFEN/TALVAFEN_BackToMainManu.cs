/*
 * Each frame, pressing Escape loads the "menu3D" scene and sets the static ClickOnMapItem flag.
 */
using UnityEngine;

namespace TALVAFEN
{
    public class TALVAFEN_BackToMainManu : MonoBehaviour
    {
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SceneLoader.LoadScene("menu3D");
                ClickOnMapItem.ActivateLabyrintesNextOnRoad = true;
            }
        }
    }
}
