/*
 * Runs the 3V3 battle view on top of SlgBattleBaseView. Awake caches the 3V3 HUD, zeroes the
 * counters and bars, registers message ids and shows a loading widget. It then waits for asset
 * bundles before LoadMapRes, which runs a chain of coroutines, each started in the previous one's
 * callback, ending with the birth and load-complete messages. During play it counts kills per
 * team, runs the match and respawn countdowns, and queues the results panel behind the role's
 * balance queue. Every message is also passed on to ProcessEventBase.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlgBattleView_3V3 : SlgBattleBaseView
{
    private GameObject diedTime;
    private Text daojishi;          //倒计时
    private Text diedFont;
    private Text blueCount;
    private Text redCount;

    /// <summary>
    /// Running kill totals, pre-incremented so the text shows the new total.
    /// </summary>
    private int blueNum;
    private int redNum;

    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            //角色被杀
            case WCommand.cRoleKill:
                // Starts the 10-second respawn countdown for the own role.
                SetDiedDaoJiShi(10f);
                // The own role died: the kill goes to the other side.
                if (BattleManager.Instance.roleBase.team != (int)Team.red)
                {
                    SetRedCount(++redNum);
                }
                else
                {
                    SetBlueCount(++blueNum);
                }
                break;
            //倒计时
            case WCommand.sGameTime:
                // Every sGameTime message starts its own 300-second countdown.
                SetDaoJiShi(300f);
                break;
            //排名结束
            case WCommand.sGameResult_3V3:
                MsgBaseObject temp = (MsgBaseObject)msg;
                // The panel is queued rather than shown; SetDaoJiShi plays this queue from the
                // timer it starts when the countdown ends.
                BattleManager.Instance.roleBase.balance.AddRoleQueue(() =>
                {
                    
                    ExitBattle((protobuf.Server247)temp.data);
                });
                Debuger.Log("添加了");
                break;
            // Another role's death: counts a kill for the team of its killer, the role carried in
            // the message.
            case WCommand.sGame3_Role:
                MsgBaseObject MbRef = (MsgBaseObject)msg;
                RoleBase TemRb = (RoleBase)MbRef.data;
                if (TemRb.team == (int)Team.red)
                {
                    SetRedCount(++redNum);
                }
                else
                {
                    SetBlueCount(++blueNum);
                }
                break;
        }
        // Runs for every message, including those handled above.
        ProcessEventBase(msg);
    }

    private void Awake()
    {

        Init();
        Loading();
    }

    private void Update()
    {
        UpdateView();
    }


    public override void Init()
    {
        base.Init();
        transform.Find("Main Camera/Camera/Canvas2/BattleUI/3V3").gameObject.SetActive(true);
        daojishi = transform.Find("Main Camera/Camera/Canvas2/BattleUI/3V3/topTime/TimeText").GetComponent<Text>();
        diedTime = transform.Find("Main Camera/Camera/Canvas2/BattleUI/3V3/Died").gameObject;
        diedTime.SetActive(false);
        diedFont = diedTime.GetComponentInChildren<Text>(true);
        blueCount = transform.Find("Main Camera/Camera/Canvas2/BattleUI/3V3/sharen/blue").GetComponent<Text>();
        redCount = transform.Find("Main Camera/Camera/Canvas2/BattleUI/3V3/sharen/red").GetComponent<Text>();
        msgIds = new ushort[] { WCommand.cRoleKill,WCommand.cMovePath, WCommand.cMovePathResult, WCommand.cMovePathBack, WCommand.cBackPathResult,
        WCommand.cNTT, WCommand.cSkill1, WCommand.cSkill2, WCommand.cSkill3, WCommand.cSkill4, WCommand.cPassive,WCommand.cChiose,
        WCommand.cFinish, WCommand.sGameTime,WCommand.sGameResult_3V3, 2043, 2044, 2046, 2047, WCommand.sGame3_Role};
        SetRedCount(0);
        SetBlueCount(0);
        SetExpAmount(0f);
        SetTouMingExpAmount(0f);
        RegistSelf(this, msgIds);
    }


    public void Loading()
    {
        GameObject go = UIManager.Instance.ShowWidth(UIWidth.BattleLoading_3V3);
        go.AddComponent<BattleLoading_3V3>();
        go.transform.SetParent(mainCamera.transform);
        go.transform.localPosition = new Vector3(0f, 0f, 450f);
        go.transform.localScale = new Vector3(1.15f, 1.15f, 1f);
        // If bundles are already loaded the map loads at once; otherwise a SetInterval polls with
        // a 0.1 step and an infinite span.
        if (AssetBundleManager.Instance.IsLoad())
        {
            LoadMapRes();
        }
        else
        {
            // Declared first so the callback can destroy the component it runs on, which makes
            // LoadMapRes run once.
            SetInterval setInterval = null;
            setInterval = gameObject.AddComponent<SetInterval>().StartFun(0f, Mathf.Infinity, 0.1f, () =>
            {
                if (AssetBundleManager.Instance.IsLoad())
                {
                    LoadMapRes();
                    Destroy(setInterval);
                }
            });
        }
    }

    public override void LoadMapRes()
    {
        base.LoadMapRes();
        AnimationManager.Instance.LoadHpMpController("Hp_Left");
        AnimationManager.Instance.LoadHpMpController("Mp_Left");
        AnimationManager.Instance.LoadHpMpController("Hp_Right");
        AnimationManager.Instance.LoadHpMpController("Mp_Right");
        AnimationManager.Instance.LoadHpMpController("Crit");
        GameObject go = UIManager.Instance.ShowWidth(UIWidth._3V3_Resouce);
        go.transform.SetParent(gridBg.transform);
        go.transform.localPosition = Vector3.zero;
        gridBg.transform.localPosition = new Vector3(-2215f, 1466, 0f);
        InitDragPic(go.name);
        string[] temp = new string[] { "0036", "0065", "0019" };
        // Each stage starts in the previous stage's callback: audio, effects, skeletons, sync
        // objects, terrain, then roles.
        StartCoroutine(MusicManager.Instance.LoadAudioBGAssetBundle(temp, () =>
        {
            string[] audioName = EffectManager.Instance.EffectAll();
            StartCoroutine(EffectManager.Instance.LoadEffectAssetBundle(audioName, () =>
            {
                string[] tempSkel = new string[] { "1-rou", "2-rou", "chi" };
                string[] tempAni = new string[] { "chi1", "chi1_b", "chi2", "chi2_b", "chi3", "chi3_b" };
                StartCoroutine(AnimationManager.Instance.LoadSkeletonDataAsset(tempSkel, () =>
                {
                    StartCoroutine(InitSynListObject(null, () =>
                    {
                        StartCoroutine(TerrainManager.Instance.LoadTerrain(MapType.Map3V3, "1", () =>
                        {
                            StartCoroutine(InitSynRole(PlayerManager.Instance.roleInfoList, () =>
                            {
                                BattleManager.Instance.roleBase.InitReliveNum(MapType.Map3V3,0);
                                // These three start together. The first two pass null; the
                                // skill-button callback finishes setup.
                                StartCoroutine(AddSynTextFont(textFontList, 200, null));
                                StartCoroutine(AddSynListMoveGameObject(terrainList, 200, null));
                                StartCoroutine(AddSynListSkillButton(skillChioseRange, 200, () =>
                                {
                                    SendMsg(new MsgBaseObject(WCommand.cShowBirth));
                                    my.InitMy();
                                    other.InitOther(BattleManager.Instance.roleBase);
                                    SendMsg(new MsgBase(WCommand.cLoadComplete));
                                    AxisConverter.SetCameraView(1f, mainCamera, UItransform);
                                }));
                            }));
                        }));
                    }));
                }, tempAni));
            }));
        }));
    }

    private void SetRedCount(int num)
    {
        redCount.text = num.ToString();
    }
    private void SetBlueCount(int num)
    {
        blueCount.text = num.ToString();
    }

    private void ExitBattle(protobuf.Server247 temp)
    {

        // The panel is parented to the camera, scaled and pushed forward on z.
        BattleBalance_3V3 battleBalance = UIManager.Instance.ShowModule(UIEnum.Panel_Balance).AddComponent<BattleBalance_3V3>();
        battleBalance.transform.SetParent(mainCamera.transform);
        battleBalance.transform.localScale = new Vector3(0.86f, 0.86f, 1f);
        battleBalance.transform.localPosition = new Vector3(0f, 0f, 600f);
        battleBalance.Show(temp);
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    /// <param name="time"></param>
    private void SetDaoJiShi(float time)
    {
        // The counter is decremented before display, so 300 first shows 299 and ends at 0; ticks
        // below zero change nothing.
        float currentTime = time;

        gameObject.AddComponent<SetInterval>().StartFun(
            0f, time, 1f,
        () =>
        {
            currentTime -= 1;
            if (currentTime >= 0)
            {
                daojishi.text = StringUtil.WatchFormat(currentTime);
            }

        }
        , () =>
        {
            Debuger.Log("结束了");
            // When the countdown ends, a 10 span, 0.02 step timer keeps playing the balance queue
            // while it holds entries, which includes the queued results panel.
            gameObject.AddComponent<SetInterval>().StartFun(
           0f, 10f, 0.02f,
      () =>
      {
          if (BattleManager.Instance.roleBase.balance.Que.Count > 0)
          {
              BattleManager.Instance.roleBase.balance.PlayRoleQueue();
          }

      }
      );
        }
        );
    }

    private void SetDiedDaoJiShi(float time)
    {
        float currentTime = time;

        // The panel is hidden only in the DeRoleQueue callback below.
        diedTime.SetActive(true);
        gameObject.AddComponent<SetInterval>().StartFun(
            0f, time, 1f,
        () =>
        {
            // From 10, the text shows 9 down to 0. A tick that takes the counter below zero starts
            // a timer stored in roleAlive.Set, and that timer's ticks call DeRoleQueue.
            currentTime -= 1;
            if (currentTime >= 0)
            {
                diedFont.text = currentTime.ToString();
            }
            else
            {
                BattleManager.Instance.roleBase.roleAlive.Set = gameObject.AddComponent<SetInterval>().StartFun(
          0f, 10f, 0.02f,
     () =>
     {

         BattleManager.Instance.roleBase.roleAlive.DeRoleQueue(() =>
         {
             diedTime.SetActive(false);
             // Destroys the timer through roleAlive.Set, which holds the component assigned above.
             Destroy(BattleManager.Instance.roleBase.roleAlive.Set);
         });



     }
     );
            }

        }
        );
    }
}
