/*
 * Drives the battle view: on Awake it registers for two battle-result messages, which it then
 * ignores, shows the loading widget and waits for asset bundles before loading the map. LoadMapRes
 * runs a strict chain of coroutines, each started from the previous one's callback: effects,
 * skeleton animations, synced list objects, the 3V3 terrain, then the synced roles. Only after the
 * last step does it show the terrain, set up the local and other roles and move the camera to the
 * local role. Update refreshes the view every frame through the base class.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// SLG 10V10
/// </summary>
public class SlgBattleView_10V10 : SlgBattleBaseView
{
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            case MsgText.BATTLERESULT://战斗
                break;
            case MsgText.BATTLERESULTNODATA:
                break;
        }
    }
    void Awake()
    {
        Init();
        Loading();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateView();
    }

    public void Loading()
    {
        // The loading widget is parented to the main camera, 450 units along its forward axis.
        GameObject widget_1 = UIManager.Instance.ShowWidth(UIWidth.BattleLoading_3V3);
        widget_1.AddComponent<BattleLoading_3V3>();
        widget_1.transform.SetParent(mainCamera.transform);
        widget_1.transform.localPosition = new Vector3(0, 0, 450);

        if (AssetBundleManager.Instance.IsLoad())
        {
            LoadMapRes();
        }
        else
        {
            SetInterval temp1 = null;
            // temp1 is declared first so the callback can destroy its own SetInterval once the
            // bundles are ready, which ends the 0.1 s polling.
            temp1 = this.gameObject.AddComponent<SetInterval>().StartFun(0, Mathf.Infinity, 0.1f, delegate ()
           {
               if (AssetBundleManager.Instance.IsLoad())
               {
                   LoadMapRes();
                   GameObject.Destroy(temp1);
               }
           });
        }
    }
    //地图加载完毕
    public override void LoadMapRes()
    {
        base.LoadMapRes();

        GameObject go = UIManager.Instance.ShowWidth(UIWidth._3V3_Resouce);
        go.transform.SetParent(gridBg.transform);
        go.transform.localPosition = Vector3.zero;
        gridBg.transform.localPosition = new Vector3(-2504, 1792, 0);
        InitDragPic(go.name);



        string[] list = EffectManager.Instance.EffectAll();

        StartCoroutine(EffectManager.Instance.LoadEffectAssetBundle(list, delegate ()
        {
            string[] tempList = new string[] { "1-rou", "2-rou", "chi" };
            string[] tempAction = new string[] { "chi1", "chi1_b", "chi2", "chi2_b", "chi3", "chi3_b" };
            StartCoroutine(AnimationManager.Instance.LoadSkeletonDataAsset(tempList,
                delegate ()
                {
                    StartCoroutine(InitSynListObject(null,
                    delegate ()
                    {
                        StartCoroutine(TerrainManager.Instance.LoadTerrain(MapType.Map3V3, "2", delegate ()
                        {
                            StartCoroutine(InitSynRole(PlayerManager.Instance.roleInfoList, delegate ()
                           {
                               SendMsg(new MsgBaseObject((ushort)MsgText.SHOWTERRIAN));
                               // InitMy and InitOther run inside InitSynRole's callback, after the
                               // roles have been created.
                               my.InitMy();
                               other.InitOther(BattleManager.Instance.roleBase);
                               SendMsg(new MsgBase((ushort)MsgText.CAMERATOMY));
                           }));
                        }));
                    }));
                }, tempAction));
        }));
    }

    public override void Init()
    {
        msgIds = new ushort[]{
            MsgText.BATTLERESULT,
            MsgText.BATTLERESULTNODATA
        };

        RegistSelf(this, msgIds);
        base.Init();
    }
}
