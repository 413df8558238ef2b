/*
 * Posts a string as the form field "text" to a given URL through a lazily created singleton. The
 * request runs as a coroutine, and any error is logged. The host GameObject must stay active until
 * the request finishes.
 */
using UnityEngine;
using System.Collections;




public class SendToWeb : MonoBehaviour
{
    private static SendToWeb instance;

    public static SendToWeb Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject __go = new GameObject("singletone_SendToWeb");
                instance = __go.AddComponent<SendToWeb>();
            }
            return instance;
        }
    }



    public static string _URLphp = string.Empty;

    public void SendChatStringToMail(string _stringToSend, string _phpURL)
    {
        StartCoroutine(Corotine_SendString(_stringToSend, _phpURL));
    }
    IEnumerator Corotine_SendString(string _stringToSend, string _phpURL)
    {
        WWWForm form = new WWWForm();
        form.AddField("text", _stringToSend);

        WWW www = new WWW(_phpURL, form);

        // Waits here until the request completes, and only then checks its error.
        yield return www;
        if (www.error == null)
        {
        }
        else
        {
            Debug.LogError("Telrolix SendToWeb error=" + www.error);
        }
    }
}
