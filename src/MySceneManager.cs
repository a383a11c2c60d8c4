using UnityEngine;
using UnityEngine.SceneManagement;

public class MySceneManager : ManagerBase {

	public static MySceneManager Instance;
	AsyncOperation ao;
	int index_Id;



	void Awake ()
	{
		Instance = this;
	}

	public void SendMsg (MsgBase msg)
	{
		if (msg.GetManager() ==ManagerId.SceneManager) {
			this.ProcessEvent (msg);
		} else {
			MsgCenter.Instance.SendToMsg (msg);
		}
	
	}
	/// <summary>
	/// Loads the screen.
	/// </summary>
	/// <param name="ScreenName">Screen name.</param>
	public void LoadScreen (string ScreenName)
	{
		// Loads the scene at once, replacing the open scenes.
		SceneManager.LoadScene (ScreenName);  

	}
	/// <summary>
	/// Loads the ansy screen.
	/// </summary>
	/// <param name="ScreenName">Screen name.</param>
	public void LoadAnsyScreen (string ScreenName)
	{
		// The AsyncOperation is dropped, so progress cannot be read.
		SceneManager.LoadSceneAsync (ScreenName);  
	
	}
	
}
