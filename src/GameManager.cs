/// <summary>
/// Game管理器，管理游戏的数据控制
/// </summary>
using UnityEngine;

/// <summary>
/// Singleton MonoBehaviour that routes messages addressed to ManagerId.Game and works out, per
/// platform, the folders and URLs that resources are read from.
/// </summary>
public class GameManager : ManagerBase
{
	/// <summary>
	/// 单例
	/// </summary>
	public static GameManager Instance;

	/// <summary>
	/// Only stored and returned through LoadType; LuaManager.ShowWidth switches on it to decide how
	/// UI is loaded.
	/// </summary>
	private LoadResounceType loadType;
	private string MacPath;
	private string IphonePath;
	private void Awake(){
		Instance  = this;
		// Both capture paths point at the same Captures folder beside the data folder;
		// LoadFilePath returns them on macOS and iOS.
		MacPath= Application.dataPath+"/../Captures/";
		IphonePath= Application.dataPath+"/../Captures/";
	}

	/// <summary>
	/// 发送消息
	/// </summary>
	/// <param name="msg"></param>
	public void SendMsg(MsgBase msg)
	{
		// Messages for this manager are handled here by ProcessEvent; any other target is passed
		// on to MsgCenter.Instance.SendToMsg.
		if (msg.GetManager()==ManagerId.Game)
		{
			ProcessEvent(msg);
		}else
		{
			MsgCenter.Instance.SendToMsg(msg);
		}
	}

	/// <summary>
	/// 加载资源的形式
	/// </summary>
	public LoadResounceType LoadType
	{
		get { return loadType; }
		set { loadType = value; }
	}

	public string ResourceFolder
	{
		get 
		{
			// Android and iOS read from persistentDataPath, the writable per-app folder; every
			// other platform uses an AssetsResources folder next to the data folder, which in the
			// editor is the project root.
			switch (Application.platform)
			{
			case RuntimePlatform.Android:
				return Application.persistentDataPath+"/AssetsResources/";
			case RuntimePlatform.IPhonePlayer:
				return Application.persistentDataPath+"/AssetsResources/";
			case RuntimePlatform.OSXEditor:
				return Application.dataPath+"/../AssetsResources/";
			case RuntimePlatform.OSXPlayer:
				return Application.dataPath+"/../AssetsResources/";
			case RuntimePlatform.WindowsEditor:
				return Application.dataPath+"/../AssetsResources/";
			case RuntimePlatform.WindowsPlayer:
				return Application.dataPath+"/../AssetsResources/";
			default:
				return Application.dataPath+"/../AssetsResources/";
			}
		}
	}

	/// <summary>
	/// wen件的文件夹
	/// </summary>
	public string FileStreamFolder
	{ 
		get 
		{
			// Android and iOS read from the bundled StreamingAssets folder; the desktop, editor
			// and web-player cases, and the default, return fixed HTTP server URLs instead, so
			// those builds fetch the files over the network.
			switch (Application.platform)
			{
			case RuntimePlatform.Android:
				return Application.streamingAssetsPath+"/AssetsResources/";
			case RuntimePlatform.WindowsWebPlayer:
				return "http://192.168.0.107/StreamingAssets/WebPlayer/AssetsResources/";
			case RuntimePlatform.OSXEditor:
				return "http://192.168.0.107/StreamingAssets/AssetsResources/";
			case RuntimePlatform.OSXPlayer:
				return "http://192.168.0.107/StreamingAssets/AssetsResources/";
            case RuntimePlatform.IPhonePlayer:
                 return Application.streamingAssetsPath+"/AssetsResources/";
        	case RuntimePlatform.WindowsEditor:
				return "http://192.168.0.107/StreamingAssets/AssetsResources/";
			case RuntimePlatform.WindowsPlayer:
				return "http://192.168.0.107/StreamingAssets/AssetsResources/";
			default:
				return "http://assets-host.example:19427/StreamingAssets/AssetsResources/";
			}
		}
	}

	/// <summary>
	/// Loaded文件路径
	/// </summary>
	public string LoadFilePath
	{
		get 
		{ 
			switch (Application.platform)
			{
			case RuntimePlatform.Android:
				return "file://"+GameManager.Instance.ResourceFolder;
			case RuntimePlatform.WindowsPlayer:
				return "file://"+GameManager.Instance.ResourceFolder;
			case RuntimePlatform.WindowsEditor:
				return "file://"+GameManager.Instance.ResourceFolder;
			case RuntimePlatform.OSXEditor:
				return MacPath;
			case RuntimePlatform.OSXPlayer:
				return MacPath;
			case RuntimePlatform.IPhonePlayer:
				return IphonePath;
			default:
				return null;
			}
		}
	}
}
