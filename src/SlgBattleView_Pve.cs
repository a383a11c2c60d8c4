/*
 * Runs the PvE battle scene. On Awake it registers its message ids, opens the loading screen and,
 * once asset bundles are available, loads map resources through a chain of nested coroutine
 * callbacks. Messages 2053 and 2052 add and remove roles, updating the terrain, player and battle
 * managers together, and every message also reaches ProcessEventBase. Update forwards to
 * UpdateView each frame, and OnDestroy unregisters the messages and clears the shared managers.
 */
using cn.sharesdk.unity3d;
using DG.Tweening;
using Spine.Unity;
using Spine.Unity.MeshGeneration;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using protobuf;
/// <summary>
/// 非列队移动pve模式
/// </summary>
public class SlgBattleView_Pve : SlgBattleBaseView
{
   
    public override void ProcessEvent(MsgBase msg)
    {

        // Cases 2018, 2016 and 2054 do nothing here; like every other id, they still reach
        // ProcessEventBase after the switch.
        switch (msg.msgId)
        {

            case 2018:
                break;
            case 2016:
                break;
            case 2052://删除角色
                MsgBaseObject mbo = (MsgBaseObject)msg;
                RoleBase baseR = (RoleBase)mbo.data;
                //在战斗中删除对象存在BUG所以 我做了一个延迟 让 待命执行完了，再删除对象
                gameObject.AddComponent<SetInterval>().StartFun(1.2f, () => {
                    // Removes the role's terrain, player and battle records, using the key and id
                    // captured when the message arrived, and then destroys its GameObject.
                    TerrainManager.Instance.RemoveRoleTerrain(baseR.terrainKey);
                    PlayerManager.Instance.RemoveRoleInfo(baseR.id);
                    BattleManager.Instance.RemoveRoleBase(baseR.id);
                    UnityEngine.Object.Destroy(baseR.gameObject);//真的要删除
                });

                break;
            case 2053:
                 mbo = (MsgBaseObject)msg;
                WarUser userData = (WarUser)mbo.data;
                // The role is stored first and then read back by uid, so the model is built from
                // PlayerManager's entry rather than from the message object.
                PlayerManager.Instance.AddRoleInfo(userData);
                AddRoleInfo(PlayerManager.Instance.GetRoleInfo(userData.uid));
                break;
            case 2054:
                break;
        }
        ProcessEventBase(msg);
    }
    void Awake()
    {
        // Init runs first so this view is registered for its messages before the loading screen
        // and resource loading begin.
        Init();
        Loading();
    }
    #region 加载

    public void Loading()
    {
        GameObject battleLoading = UIManager.Instance.ShowWidth(UIWidth.BattleLoading_Pve);
        battleLoading.AddComponent<BattleLoading_Pve>();
        // The loading screen is parented to the main camera at local z 450 and scaled by 1.15, so
        // it stays with the camera while the map loads.
        battleLoading.transform.SetParent(mainCamera.transform);
        battleLoading.transform.localPosition = new Vector3(0,0,450);
        battleLoading.transform.localScale = new Vector3(1.15f, 1.15f, 1);
        if (AssetBundleManager.Instance.IsLoad())
        {
            LoadMapRes();
        }
        else
        {
            SetInterval temp = null;
            // Polls every 0.1 s, with no time limit, until bundles are ready.
            temp=gameObject.AddComponent<SetInterval>().StartFun(0f, Mathf.Infinity, 0.1f, () =>
            {
                if (AssetBundleManager.Instance.IsLoad())
                {
                    this.LoadMapRes();
                    GameObject.Destroy(temp);
                }
            });
        }
    }
    void Update() {
        UpdateView();
    }
   
    
    public override void LoadMapRes()
    {
        base.LoadMapRes();      //调血量魔法面板加载
        AnimationManager.Instance.LoadHpMpController("Hp_Left");
        AnimationManager.Instance.LoadHpMpController("Mp_Left");
        AnimationManager.Instance.LoadHpMpController("Hp_Right");
        AnimationManager.Instance.LoadHpMpController("Mp_Right");
        AnimationManager.Instance.LoadHpMpController("Crit");

        GameObject gridBgObj = UIManager.Instance.ShowWidth(UIWidth._PVE_3_Resouce);
        gridBgObj.transform.SetParent(gridBg.transform);
        gridBgObj.transform.localPosition = Vector3.zero;

        gridBg.transform.localPosition = new Vector3(-2447, 1690, 0);
        InitDragPic(gridBgObj.name);

        // These names go to the BGM loader below. Each stage then starts the next in its
        // completion callback: BGM, effects, skeleton data, async list objects, terrain for the
        // sheet's MapID, then roles.
        string[] m_ArrayDropModelBarAnim = {
            "0036",
            "0065",
            "0019"
        };
        //BGM
        StartCoroutine(MusicManager.Instance.LoadAudioBGAssetBundle(m_ArrayDropModelBarAnim, () =>
        {
            String[] listEffects = EffectManager.Instance.EffectAll();
            //特效
            StartCoroutine(EffectManager.Instance.LoadEffectAssetBundle(listEffects, () =>
            {
                String[] rou = { "1-rou", "2-rou", "m2", "m3", "m5", "chi" };
                String[] strSkillAnim = { "m2_1", "m2_1_b", "m2_3", "m2_3_b", "m3_1", "m3_1_b", "m5_1", "m5_1_b", "m5_2", "m5_2_b", "m5_3", "m5_3_b", "chi1", "chi1_b", "chi2", "chi2_b", "chi3", "chi3_b" };
                // Loads the six skeleton names in rou, passing strSkillAnim as the extra
                // skill-animation list.
                StartCoroutine(AnimationManager.Instance.LoadSkeletonDataAsset(rou, () =>
                {
                    StartCoroutine(InitSynListObject(null, () =>
                    {
                        PveMapSheet _maps =PveMapSheet.Get(BattleManager.MapId);

                        StartCoroutine(TerrainManager.Instance.LoadTerrain(MapType.MapPve, _maps.MapID.ToString(), () =>
                        {
                            StartCoroutine(InitSynRole(PlayerManager.Instance.roleInfoList, () =>
                            {
                                // If BattleManager.res is null, no terrain-resource menu actions
                                // are set up.
                                if (BattleManager.res != null)
                                {
                                    for (int h = 0; h < BattleManager.res.Count; h++)
                                    { //右键菜单动作加载
                                        BattleManager.Instance.ProcessMenu(SlgBattleState.TerrainResources, BattleManager.Instance.roleBase, BattleManager.res[h]);
                                    }
                                }
                                
                                // These three coroutines start together, but only the skill-button
                                // one has a completion callback. The final block therefore waits
                                // for that one alone, not for the font or move-object batches.
                                StartCoroutine(AddSynTextFont(textFontList, 200));
                                StartCoroutine(AddSynListMoveGameObject(terrainList, 200));
                                StartCoroutine(AddSynListSkillButton(skillChioseRange, 200, () =>
                                {
                                    // Final setup after loading: messages 12019 and 18005 bracket
                                    // the initialisation of both side panels, and the weather is
                                    // then chosen from the map id.
                                    SendMsg(new MsgBaseObject(12019));
                                    my.InitMy();
                                    other.InitOther(BattleManager.Instance.roleBase);
                                    SendMsg(new MsgBase(18005));
                                   PlayWather(_maps.MapID);
                                }));//初始化技能面板与移动范围面板
                            }));//初始化角色
                        }));//初始化地图
                    }));//初始化方便异步加载的对象

                }, strSkillAnim));
            }));
        }));

    }
    #endregion
    public override void Init()
    {
        base.Init();
        msgIds = new ushort[] {
            2018,
            2007,
            2008,
            2009,
            2010,
            2011,
            2012,
            2013,
            2014,
            2015,
            2017,
            2023,
            2024,
            2016,
            2040,
            2043,
            2044,
            2046,
            2047,
            2020,
            2052,
            2053,
            2054
        };

        RegistSelf(this, msgIds);
    }
    #region 天氣

    /// <summary>
    /// Only map 103 has weather, with rain on the terrain and a glow effect attached to the camera;
    /// other ids show none.
    /// </summary>
    void PlayWather(int mapId)
    {
        switch (mapId)
        {
            case 103:
                RainWather();
                Glow();
                break;
        }
    }

    void RainWather()
    {
        GameObject rain = EffectManager.Instance.ShowEffect("rain");
        if (rain != null)
        {
            // The terrain manager positions the rain first, and the local offset of -1030 on y is
            // applied afterwards.
            TerrainManager.Instance.SetTerrainPos(rain, TransType.Terrain);
            rain.transform.localPosition = new Vector3(0,-1030,0);
            rain.transform.localScale = Vector3.one;
        }
    }

    void Glow()
    {
        GameObject glow = EffectManager.Instance.ShowEffect("glow");
        if (glow != null)
        {
            // The glow sits at local z 600 on the camera, beyond the loading screen's 450.
            glow.transform.SetParent(mainCamera.transform);
            glow.transform.localPosition = new Vector3(0, 0, 600);
            glow.transform.localScale = Vector3.one;
        }
    }


    #endregion

    void AddRoleInfo(WarUser role)
    {
        // Nothing is added if the model widget cannot be shown.
        GameObject model = UIManager.Instance.ShowWidth(UIWidth.RoleModen);
        if (model != null)
        {
            RoleBase modelRole = model.AddComponent<RoleBase>();
            modelRole.InitInfo(role);
            modelRole.GetAnimator().InitAnimator();
            modelRole.GetHPMPView().InitHpMp();
            BattleManager.Instance.AddRoleBase(modelRole.id, modelRole);
            TerrainManager.Instance.LoadRoleTerrain(modelRole);
            model.name = modelRole.roleName;
            // Only z is changed, to -300; the model keeps the x and y it was given.
            model.transform.localPosition = new Vector3(model.transform.localPosition.x, model.transform.localPosition.y, -300);
            // 2008 is one of the ids this view registers in Init.
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(2008, modelRole.terrainKey));
        }
    }
    //移除资源
    public override void RemoveRes()
    {
        // Base resources are released before the five singleton managers are cleared.
        base.RemoveRes();
        AnimationManager.Instance.ClearAll();
        EffectManager.Instance.ClearAll();
        TerrainManager.Instance.ClearAll();
        BattleManager.Instance.ClearAll();
        MusicManager.Instance.ClearAll();
    }
    void OnDestroy()
    {
        if (msgIds != null)
        {
            // Unregisters before clearing resources, so no message is handled while the managers
            // are being emptied.
            UnRegistSelf(this, msgIds);
        }
        RemoveRes();
    }
}
