/*
 * A lazily created singleton component that downloads a version string once with WWW in a
 * coroutine. LoadedSucsessful needs non-empty text and no error, and ErrorGot reports a failed
 * request. After loading starts, Update sets WaitTooLong once more than LoadWaitTime (4 s) has
 * passed since the instance was created. CurentLoadTime reports that elapsed time in whole
 * seconds.
 */
using UnityEngine;
using System;
using System.Collections;



namespace NS_BundleVersionAndroid
{
namespace NS_API
{
public class LoadBundleVersionFromWWW : MonoBehaviour 
{
	string url = string.Empty;
	string bundleVersion = string.Empty;
	float LoadWaitTime = 4f;

	static LoadBundleVersionFromWWW instance = null;

	public static LoadBundleVersionFromWWW Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject();
				go.name = "SINGLETONE_LoadBundleVersionFromWWW";

				instance = go.AddComponent<LoadBundleVersionFromWWW>();

				// The wait timer starts at creation, not at LoadFromUrl.
				lastTime = Time.time;
			}

			return instance;
		}
	}

	public string BundleVersion 
	{
		get { return bundleVersion; }
	}

	public bool LoadedSucsessful()
	{
		if (BundleVersion.Length > 0 && loadingError == false)
		{
			return true;
		}

		return false;
	}

	public bool ErrorGot()
	{
		return loadingError;
	}

	bool loadingError;
	bool waitTooLong;
	public bool WaitTooLong
	{
		get{ return waitTooLong;}
	}
	
	bool loadStarted = false;

	public static int CurentLoadTime
	{
		get{return (int) curentLoadTime;}
	}
	
	static float curentLoadTime;
	static float lastTime;
	public void LoadFromUrl(string _URL)
	{
		url = _URL;

		if (loadStarted == false)
		{
			loadStarted = true;
			StartCoroutine(GetStringFromUrl());	
		}
	}

	void Update()
	{
		if(loadStarted)
		{
			if (IsWaitingTooLong())
			{
				waitTooLong = true;
			}
		}
	}

	bool IsWaitingTooLong()
	{
		curentLoadTime = Time.time - lastTime;
		
		if (curentLoadTime > LoadWaitTime)
		{
			return true;
		}
		
		return false;
	}
	
	IEnumerator GetStringFromUrl()
	{
		WWW www = new WWW(url);
		yield return www;
		
		if (www.error == null) 
		{
			// Trims newlines and spaces at both ends; a blank reply leaves LoadedSucsessful false
			// without setting an error.
			bundleVersion = www.text.Trim(new char[]{'\n',' '});
		} 
		else 
		{
			loadingError = true;
		}
	}
}

}
}
