using UnityEngine;
using System.Collections;

public class SendEmail : MonoBehaviour
{
	private static SendEmail 	instance = null;
	private 		string 		subject;
	private 		string 		message;
	private 		string 		email;

	/// <summary>
	/// The first access creates a GameObject holding the component; later accesses reuse it while
	/// it exists.
	/// </summary>
	public static SendEmail Instance
	{
		get
		{
			if(instance == null)
			{
				GameObject go = new GameObject("singletone_SendEmail");
				instance = go.AddComponent<SendEmail>();
			}

			return instance;
		}
	}

	public void Send(string _subject, string _message, string _email)
	{
		subject = _subject; message = _message; email = _email;
		// The coroutine builds the form before its first yield, so an immediate second Send does
		// not overwrite this message.
		StartCoroutine(Corotine_SendString());
	}
		
	IEnumerator Corotine_SendString()
	{
		// Create a form object for sending the message to the server
		WWWForm form = new WWWForm();
		
		form.AddField("subject", subject);
		form.AddField("message", message);
		form.AddField("email", email);
		
		// Create a download object
		WWW www = new WWW(Settings_SendEmail.www_php_file_url, form);
		
		// Wait until the download is done
		yield return www;
		
		// Failures are only logged; the message is not retried.
		if(www.error != null)
			Debug.LogError("error");
	}
}
