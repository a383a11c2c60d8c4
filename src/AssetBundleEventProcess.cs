/*
 * Handles asset messages 10000 to 10004, which it registers on Start. Message 10000 starts a
 * coroutine that downloads a scene bundle and switches scenes. Message 10001 asks
 * AssetBundleManager to show a panel. Message 10004 only runs the sender's callback.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AssetBundleEventProcess : AssetBase
{
    public int version;
    private float time;
    private SetInterval bundleTime;
    public RoleAction prefabAction = new RoleAction();
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            case 10000:
                MsgBaseObject msgbase = (MsgBaseObject)msg;
                    string sceneName = (string)msgbase.data;
                    time = Time.time;
                    // StartCoroutine returns at the first yield, so action1 runs before the
                    // download and the scene load finish.
                    StartCoroutine(LoadScenceAssetByName(sceneName));
                if (msgbase.action1!=null)
                {
                    msgbase.action1();
                }
                break;
            case 10001: AssetBundleManager.Instance.ShowPanel((string)((MsgBaseObject)msg).data); break;
            case 10002: break;
            case 10003: break;
            case 10004://拿到资源信息
                MsgBaseObject msg1 = msg as MsgBaseObject;
                if (msg1.action1 != null)
                {
                    msg1.action1();
                }
                break;
        }
    }


    void Start()
    {
        msgIds = new ushort[] { 10000, 10001, 10002, 10003,10004 };
        RegistSelf(this, msgIds);
    }
    public IEnumerator LoadScenceAssetByName(string fileName)
    {
        // The path is folder + "Screen/" + name + ".unity3d", so "Town" becomes
        // "<folder>Screen/Town.unity3d".
        WWW download = new WWW(GameManager.Instance.FileStreamFolder + "Screen/" + fileName + ".unity3d");
        yield return download;


        // A failed download is only logged, and the scene stays as it is.
        if (download.error != null)
        {
            Debuger.Log("下载失败");
        }
        else
        {
            AssetBundle bundle = download.assetBundle;
            // The bundle stays loaded until the scene has loaded. Unload(false) then frees the
            // bundle but keeps the objects the scene already uses.
            yield return SceneManager.LoadSceneAsync(fileName);
            print("跳转场景");
            bundle.Unload(false);
        }
    }

    private void OnDestroy()
    {
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }
}
