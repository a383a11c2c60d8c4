/*
 * Turns a SCENE_CHANGE_NODATA message, whose data is a scene name string, into a scene load chosen
 * by the game's resource load type. It subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;
using norlatro;
public class SceneProcessEvent : SceneBase
{
    override public void ProcessEvent(MsgBase msg)
    {
        ushort msgId = msg.msgId;

        switch (msgId)
        {
            case (ushort)MsgId.SCENE_CHANGE_NODATA:
                {
                    MsgBaseObject msgObject = (MsgBaseObject)msg;
                    switch (GameManager.Instance.LoadType)
                    {
                        case LoadResounceType.AssetBundle:
                        case LoadResounceType.Prefab:
                            // Asset bundle and prefab builds load the named scene directly.
                            MySceneManager.Instance.LoadScreen((string)msgObject.data);
                            break;
                       
                        case LoadResounceType.WebBundle:
                            // Web bundle builds forward the same data as a SCENE_CHANGE message;
                            // other load types ignore the request.
                            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgId.SCENE_CHANGE, msgObject.data));
                            break;
                    }
                    break;
                }
        }
    }
    void Start()
    {
        msgIds = new ushort[]{
             (ushort)MsgId.SCENE_CHANGE_NODATA
         };
        RegistSelf(this, msgIds);
    }

    void OnDestroy()
    {
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }
}
