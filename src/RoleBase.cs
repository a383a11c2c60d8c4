/*
 * Scene component for a battle role. It lazily attaches its view components and starts the Attack
 * state on a random 8 to 10 second timer when AI-controlled. It opens and closes the reading panel
 * (ReadTheArticleView) while notifying MsgCenter, and keeps the minimap icon, war fog, sorting and
 * buffs in step with its grid key. Each Update drains at most one entry from each of two
 * RoleAction queues and then checks whether the position or key changed. Init assigns theArticle
 * and skill, so the panel and skill methods do nothing until Init has run.
 */
using UnityEngine;
using UnityEngine.UI;
using protobuf;

/// <summary>
/// 角色基类
/// </summary>
public class RoleBase : RoleInfo
{
    public CrystalInfo cryInfo;

    //阅读夺宝奇兔
    private ReadTheArticleView theArticle;
    //移动规则
    private RoleMoveRuleView moveRule;
    //技能攻击规则
    private RoleSkillView skill;

    //动画状态
    private RoleAnimatorView animator;
    //血和蓝
    private RoleHPMPView roleHPMP;
    //水晶血
    private CrystalHpView crystalHpView;

    //角色聊天
    private Transform roleChat;

    //角色死亡倒计时
    private RoleDiedDJS diedDJS;

    /// <summary>
    /// Minimap icon. It is disabled on destroy, and SetMapRoleBase skips it while it is disabled.
    /// </summary>
    public Image mapBase;

    //当前角色的状态FSM
    private AIFSMManger fsmMgr;

    #region 方法

    /// <summary>
    /// 角色表情
    /// </summary>
    private RoleFaceExpression roleFaceExpression;

    /// <summary>
    /// 角色表情
    /// </summary>
    public RoleFaceExpression RoleFaceExpression
    {
        get
        {
            // The component is added to this GameObject on first access and reused afterwards.
            if(roleFaceExpression == null)
            {
                roleFaceExpression = gameObject.AddComponent<RoleFaceExpression>();
            }
            return roleFaceExpression;
        }
    }


    /// <summary>
    /// 角色死亡倒计时
    /// </summary>
    public RoleDiedDJS DiedDJS
    {
        get
        {
            if (diedDJS == null)
            {
                diedDJS = gameObject.AddComponent<RoleDiedDJS>();
            }
            return diedDJS;
        }
    }

    /// <summary>
    /// Ai管理器
    /// </summary>
    public AIFSMManger FsmMgr
    {
        get
        {
            // Created on first use, so each role gets its own machine and its own state instances.
            if (fsmMgr == null)
            {
                fsmMgr = new AIFSMManger();
            }
            return fsmMgr;
        }
    }

    /// <summary>
    /// 获取动画/角色动画变化方法
    /// </summary>
    /// <returns></returns>
    public RoleAnimatorView GetAnimator()
    {
        if(animator == null)
        {
            animator = gameObject.AddComponent<RoleAnimatorView>();
        }
        return animator;
    }
    /// <summary>
    /// 得到血和魔法方法
    /// </summary>
    /// <returns></returns>
    public RoleHPMPView GetHPMPView()
    {
        if(roleHPMP == null)
        {
            roleHPMP = gameObject.AddComponent<RoleHPMPView>();
        }
        return roleHPMP;
    }
    /// <summary>
    /// 获取水晶的值
    /// </summary>
    /// <returns></returns>
    public CrystalHpView GetHpView()
    {
        if(crystalHpView == null)
        {
            // Uses GetComponent rather than AddComponent. It returns null if the component is
            // absent and looks again on the next call.
            crystalHpView = GetComponent<CrystalHpView>();
        }
        return crystalHpView;
    }
    
    #endregion

    //是否由AI控制
    public bool isAi;
    //上次执行AI的时间
    private float aiTime;
    //下次执行AI的间隔
    private float randTime = -1f;

    //角色移动速度
    public float roleMove = 0.1f;
    //角色动画移动速度
    public float roleSpeed = 0.15f;
    //角色坐标
    public string xy = string.Empty;

    //--------------技能和移动------------
    public const float skillMove = 0.05f;
    public const float skillHeight = 100;

    /// <summary>
    /// Scale factors for the minimap projection in SetMapRoleBase.
    /// </summary>
    public float moveX = 7.78f;
    public float moveY = 5.43f;

    void Update()
    {
        // Each queue starts an entry only when its IsQue gate is open, so at most one entry per
        // queue starts each frame.
        hpAdd.DeplayQueue();
        casterHit.DeplayQueue();
        UITargetRoleBase();

    }

    /// <summary>
    /// 每次更新AI执行
    /// </summary>
    public void StartAI()
    {
        if (isAi)
        {
            if (randTime < 0f)
            {
                // The integer Range(8, 10) gives 8 or 9, and Range(1, 100) / 100 gives 0.01 to
                // 0.99, so the interval is 8.01 to 9.99 seconds. The negative start value makes
                // the first call pick one.
                randTime = UnityEngine.Random.Range(8, 10) + UnityEngine.Random.Range(1, 100) / 100f;
            }
            // aiTime starts at 0, so the first attack comes once Time.time exceeds the first
            // interval.
            if (Time.time - aiTime > randTime)
            {
                randTime = UnityEngine.Random.Range(8, 10) + UnityEngine.Random.Range(1, 100) / 100f;
                aiTime = Time.time;
                // A fresh interval is drawn each time, and every trigger leaves the current state
                // and re-enters Attack.
                FsmMgr.ChangeState(AIState.Attack, this);
            }
        }
    }

    /// <summary>
    /// 关闭阅读夺宝
    /// </summary>
    public void CloseReadTheArtlice()
    {
        if (theArticle != null)
        {

            // The panel is hidden first, then four messages notify the terrain, audio and both
            // masks.
            theArticle.gameObject.SetActive(false);

            MsgCenter.Instance.SendToMsg(new MsgBase(MsgDefine.TerrainCloseArticle));

            MsgCenter.Instance.SendToMsg(new MsgBase(MsgDefine.HPMPAudio));

            MsgCenter.Instance.SendToMsg(new MsgBase(MsgDefine.RemoveMask));
            MsgCenter.Instance.SendToMsg(new MsgBase(MsgDefine.RemoveMask1));
            
        }
    }

    /// <summary>
    /// 开启阅读夺宝(卡时间定义)
    /// </summary>
    public void OpenTheArtlice(float time)
    {
        if (theArticle != null)
        {
            MsgCenter.Instance.SendToMsg(new MsgBase(MsgDefine.MaskTheArticle));

            theArticle.gameObject.SetActive(true);
            SetTheArticle(false);
            // The time argument is in milliseconds and is converted to seconds. Example: 5000
            // becomes 5.
            theArticle.SetSnapTheArtlice(time * 0.001f);

            TerrainManager.Instance.SetTerrainPos(terrainKey, theArticle.gameObject, TransType.theArtlice, 20);

            MsgCenter.Instance.SendToMsg(new MsgBase(MsgDefine.TerrainActicle));

            //要来打断当前状态
            BattleManager.Instance.ProcessOnLeave(currentBattleState, BattleManager.Instance.roleBase);
            currentBattleState = SlgBattleState.ReadTheArticle;
        }
    }

    /// <summary>
    /// 开启阅读夺宝（快照时间已经定义）
    /// </summary>
    public void OpenTheArtlice()
    {
        // Unlike the timed overload, this one does not set the snap time, call SetTheArticle or
        // ProcessOnLeave, or send TerrainActicle.
        if (theArticle != null)
        {
            MsgCenter.Instance.SendToMsg(new MsgBase(MsgDefine.MaskTheArticle));
            theArticle.gameObject.SetActive(true);
            TerrainManager.Instance.SetTerrainPos(terrainKey, theArticle.gameObject, TransType.theArtlice, 20);

            currentBattleState = SlgBattleState.ReadTheArticle;
        }
    }

    /// <summary>
    /// 设置阅读夺宝时间
    /// </summary>
    /// <param name="time"></param>
    public void SetTheArtliceTime(float time)
    {
        if (theArticle != null)
        {
            // Milliseconds are converted to seconds here as well.
            theArticle.SetWaitTime(time * 0.001f);
        }
    }
    /// <summary>
    /// 角色阅读奇兔的检测
    /// </summary>
    /// <returns></returns>
    public bool IsTheArtlice()
    {
        // The panel counts as open only while its GameObject is active.
        if (theArticle != null && theArticle.gameObject.activeSelf)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 角色是否正在移动
    /// </summary>
    /// <returns></returns>
    public bool IsMoveing()
    {
        if (currentBattleState == SlgBattleState.RoleMoveReady || currentBattleState == SlgBattleState.RoleMoveGrid)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 角色是否正在释放技能动画
    /// </summary>
    /// <returns></returns>
    public bool IsPlaySkillAnimator()
    {
        if (currentBattleState == SlgBattleState.SkillPlaying || currentBattleState == SlgBattleState.SkillCasterReady)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 角色更新状态
    /// </summary>
    public void UpdateSkill()
    {
        if (skill != null)
        {
            // Refreshes from BattleManager's roleBase skill data rather than from this role's.
            skill.UpdateSkillInfo(BattleManager.Instance.roleBase.Skill.skillId, BattleManager.Instance.roleBase);

            // When the selected slot is the one just levelled and range selection is showing, the
            // range is redrawn. The slot position is 1-based: position 2 redraws skillId[1].
            if (BattleManager.Instance.roleBase.Skill.chiosePos == BattleManager.Instance.roleBase.Skill.skillLevelUpPos)
            {
                if (BattleManager.Instance.roleBase.currentBattleState == SlgBattleState.SkillRange
                 || BattleManager.Instance.roleBase.currentBattleState == SlgBattleState.SkillChioseRange)
                {
                    BattleManager.Instance.ProcessMenu(SlgBattleState.SkillRange, BattleManager.Instance.roleBase,
                        BattleManager.Instance.roleBase.Skill.skillId[BattleManager.Instance.roleBase.Skill.skillLevelUpPos - 1], 
                        true);
                }
            }
        }
    }
    /// <summary>
    /// 调节阅读奇兔时间
    /// </summary>
    /// <param name="time"></param>
    public void AddTheArtliceTime(float time)
    {
        if (theArticle != null)
        {
            theArticle.AddTheArtliceTime(time);
        }
    }

    /// <summary>
    /// 角色投映小地图出来
    /// </summary>
    public void SetMapRoleBase(string terrainKey)
    {
        if (mapBase != null && mapBase.enabled)
        {         
            // The key is "row,col", projected isometrically. Example: "2,5" gives y 2 and x 5, so
            // the position is (3 × 7.78, -7 × 5.43) = (23.34, -38.01).
            string[] key = terrainKey.Split(',');
            int y = int.Parse(key[0]);
            int x = int.Parse(key[1]);

            mapBase.transform.localPosition = new Vector3((x - y) * moveX, -(x + y) * moveY, 0);
        }
    }

    public bool IsMyself()
    {
        // Compared with the logged-in user's id.
        if (id == PlayerManager.Instance.user.id)
            return true;
        return false;
    }

    /// <summary>
    /// "My team" is measured against BattleManager's roleBase, not against this role.
    /// </summary>
    public bool IsMyTeam()
    {
        //红蓝色0,1
        if (SubTeam == BattleManager.Instance.roleBase.SubTeam)
            return true;
        return false;
    }

    //设置角色显示与隐藏UI
    public void SetRoleUI(bool isTrue)
    {
        // While stealthed, the isTrue argument is ignored: allies still see the HP/MP UI and
        // everyone else does not.
        if (Buff.IsBuff(RoleBuff.Stealth))
        {
            if(IsMyTeam())
                roleHPMP.SetRoleUI(true);
            else
                roleHPMP.SetRoleUI(false);
        }
        else
        {
            roleHPMP.SetRoleUI(isTrue);
        }
    }

    public void UITargetRoleBase()
    {
        // Only acts when the position or the grid key differs from the cached values. Both caches
        // are refreshed here, so each change is handled once.
        if(currentPos != transform.localPosition || warFogKey != currentKey)
        {
            currentPos = transform.localPosition;
            xy = terrainKey;
            Buff.BuffTargetRole(currentPos);

            // Fog and sorting work only run on a key change, not on movement within the same cell.
            if(warFogKey != currentKey)
            {
                warFogKey = currentKey;

                if (IsMyTeam())
                {

                    // An allied move makes MsgCenter recompute fog. An enemy instead rechecks its
                    // own visibility through SetViewUI.
                    MsgCenter.Instance.SendToMsg(new MsgBase(MsgDefine.RoleWarfog));
                    TerrainManager.Instance.RoleSort(currentKey, gameObject);

                   
                }
                else
                {
                    SetViewUI();
                    //是我自己去检测看看该角色是不是可见不可见
                    TerrainManager.Instance.RoleSort(currentKey, gameObject);
                }
            }
           
            if (mapBase != null)
            {
                // The minimap follows currentKey, so the icon jumps cell by cell.
                SetMapRoleBase(currentKey);
            }

        }
    }
    /// <summary>
    /// 没有视野是否显示角色
    /// </summary>
    public void SetViewUI()
    {
        // When the shared war fog shows this role, its UI and buff effects are turned on;
        // otherwise both are turned off.
        if (IsRoleSharedWarfog())
        {
            SetRoleUI(true);

            //Buff检测
            Buff.SetBuff(true);
        }
        else
        {
            SetRoleUI(false);
            //关闭Buff检测
            Buff.SetBuff(false);
        }

    }



    public void ChatMsg(string msg)
    {
        // The child named "Chat" is found once and cached.
        if (roleChat == null)
            roleChat = transform.Find("Chat");

        if (roleChat != null)
        {
            roleChat.gameObject.SetActive(true);
            roleChat.GetComponentInChildren<Text>().text = msg;

            // Any running hide timer is removed so an earlier message's timer does not hide this
            // new one.
            SetInterval st = roleChat.GetComponent<SetInterval>();
            if (st != null)
            {
                Destroy(st);
            }
            // A new SetInterval is attached that hides the bubble when StartFun's callback fires.
            roleChat.gameObject.AddComponent<SetInterval>().StartFun(3, () =>
            {
                roleChat.gameObject.SetActive(false);
            });
        }
    }

    void OnDestroy()
    {
        if (mapBase != null)
        {
            // The icon is disabled rather than destroyed.
            mapBase.enabled = false;
        }
    }

    /// <summary>
    /// 角色初始化
    /// </summary>
    public void Init()
    {
        // Needs a child named "TheArticle" and a scene object at "BattleUI/RoleSkill". Both views
        // are added to that one shared object, so each role's Init adds another pair there.
        // diedDJS is replaced even if the lazy getter already created one.
        theArticle = transform.Find("TheArticle").gameObject.AddComponent<ReadTheArticleView>();
        moveRule = GameObject.Find("BattleUI/RoleSkill").gameObject.AddComponent<RoleMoveRuleView>();
        skill = GameObject.Find("BattleUI/RoleSkill").gameObject.AddComponent<RoleSkillView>();

        diedDJS = this.gameObject.AddComponent<RoleDiedDJS>();

        moveRule.gameObject.SetActive(true);
        theArticle.gameObject.SetActive(true);
        skill.gameObject.SetActive(true);
    }



}
