/*
 * On Awake, when the ResetInitPref flag is on, deletes the "launchInt" pref and saves.
 */
using UnityEngine;

public class PlayfabFBTestHelper : MonoBehaviour {

	private void Awake()
	{
		if (EPrefs.GetBool(key: MGConst.ResetInitPref))
		{
			PlayerPrefs.DeleteKey(key: "launchInt");
			PlayerPrefs.Save();
			Debug.Log(message: "!!!Deleteing the pref!!!");
		}
	}
}
