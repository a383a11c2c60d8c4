/*
 * Singleton manager that handles messages for the shader manager and forwards the rest to
 * MsgCenter.
 */
using UnityEngine;

public class ShaderManager : ManagerBase {

	public static ShaderManager Instance;



	void Awake ()
	{
		Instance = this;
	}

	public void SendMsg (MsgBase msg)
	{
		if (msg.GetManager() ==ManagerId.ShaderManager) {
			this.ProcessEvent (msg);
		} else {
			MsgCenter.Instance.SendToMsg (msg);
		}
	
	}
}
