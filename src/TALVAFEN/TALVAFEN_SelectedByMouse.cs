/*
 * Clicking this object stores its isMale flag as the global gender choice and loads the scene
 * named sceneToLoad.
 */
using UnityEngine;

namespace TALVAFEN
{
    public class TALVAFEN_SelectedByMouse : MonoBehaviour
    {
        static string sceneToLoad = "winds_replacement";
        public bool isMale = false;

        void OnMouseDown()
        {
            PhotonForAndroid.GlobalLevelVars.GenreIsMale = isMale;
            SceneLoader.LoadScene(sceneToLoad);
        }
    }
}
