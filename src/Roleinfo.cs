/*
 * Holds a battle unit's stats, fills them from a server WarUser in InitInfo, and routes most later
 * changes through property setters. Each setter stores the value and then tells other systems
 * through MsgCenter, usually in a message carrying the unit id. Hp, MaxHp, Mp, MaxMp and RoleLevel
 * also update the unit's HP/MP view through RoleBase, and for the local player Hp and MaxHp switch
 * a low-health UI effect on or off. WarFogRange stores the real fog range at once and queues,
 * through viewFog, a step-by-step animation of the displayed ChangeWarFogRange. RefreshProperty
 * applies a Buff through these same setters, so each stat it overwrites sends its own message.
 */
using System.Collections.Generic;
using protobuf;
using UnityEngine;

/// <summary>
/// 角色信息数据
/// </summary>
public class RoleInfo : UnitBase  
{
    #region 公开字段
    /// <summary>
    /// 当前迷雾范围（动画使用，前端使用）
    /// </summary>
    private int changeWarFogRange;
    /// <summary>
    /// 战争迷雾范围
    /// </summary>
    private int warFogRange;
    /// <summary>
    /// 复活次数
    /// </summary>
	private int reliveNum;
	/// <summary>
	/// 物攻
	/// </summary>
	private int AdAtt;
	/// <summary>
	/// 魔攻
	/// </summary>
	private int ApAtt;
	/// <summary>
	/// 暴击率(万分比)
	/// </summary>
	private int Cri;
	/// <summary>
	/// 物防
	/// </summary>
	private int AdDef;
	/// <summary>
	/// 魔防
	/// </summary>
	private int ApDef;
	/// <summary>
	/// 控制抗性
	/// </summary>
	private int ConRes;
	/// <summary>
	/// 生命回复
	/// </summary>
	private int HpRec;
	/// <summary>
	/// 法力回复
	/// </summary>
	private int MpRec;
	/// <summary>
	/// 角色ID
	/// </summary>
	public int id;
	/// <summary>
	/// 角色姓名
	/// </summary>
	public string roleName;
	/// <summary>
	/// 角色组别  1.敌方 2.我方  3.本方
	/// </summary>
	public int team;
    /// <summary>
    /// 类型 1.普通奴隶 2.百夫长 3.玩家
    /// </summary>
    public int type;
    /// <summary>
    /// 角色行动力
    /// </summary>
	private int act;
	/// <summary>
	/// 角色移动距离
	/// </summary>
	private int moveRange;
	/// <summary>
	/// 血量
	/// </summary>
	private int hp;

    /// <summary>
    /// 冷却时间,行动条
    /// </summary>
	public float time;
    /// <summary>
    /// 是否暴击
    /// </summary>
    public bool isCrit;
    /// <summary>
    /// 是否重伤提示
    /// </summary>
    private bool isHpdanger;
    /// <summary>
    /// 最大血量
    /// </summary>
    private int maxHp;
	/// <summary>
	/// 角色魔力
	/// </summary>
	private int mp;
	/// <summary>
	/// 最大魔力
	/// </summary>
	private int maxMp;

	/// <summary>
	/// 角色等级
	/// </summary>
	private int roleLevel;

    /// <summary>
    /// 角色总经验
    /// </summary>
	private int roleAllExp;
	/// <summary>
	/// 当前等级经验
	/// </summary>
	private int currentLvExp;
	/// <summary>
	/// 升级
	/// </summary>
	private int expLv;

	/// <summary>
	/// 玩家暴击伤害+万份之多少
	/// </summary>
	private int criValue;

	/// <summary>
	/// 0 一格 1 两格子
	/// </summary>
	private int ulx;

	/// <summary>
	/// 子团队  1战车，2士兵
	/// </summary>
	private int subTeam;


    /// <summary>
    /// 武器ID
    /// </summary>
    public List<Item> myWeapon = new List<Item>();

    /// <summary>
    /// 装备(开局自带)
    /// </summary>
    public List<Equip> firstSurWeaopn = new List<Equip>();

    /// <summary>
    /// 角色攻击类型
    /// </summary>
    private int attType;
    #endregion

    #region 获取设置信息
    /// <summary>
    /// 初始化信息
    /// </summary>
    public RoleInfo()
    {
        
    }

    /// <summary>
    /// Writes the backing fields directly instead of using the setters, so no change messages are
    /// sent and no view is touched while the unit is being set up.
    /// </summary>
    public void InitInfo(WarUser user)
    {
        id = user.uid;
        roleName = user.nickname;
        team = user.group;
        type = user.type;
        act = user.act;
        moveRange = user.move;
        hp = user.hp;
        maxHp = user.maxhp;
        mp = user.mp;
        maxMp = user.maxmp;
        myWeapon = user.items;
        terrainKey = user.xy;
        // The terrain key and the current key both start at the server's xy position.
        currentKey = user.xy;
        time = user.time;
        AdAtt = user.phyAtk;
        ApAtt = user.magAtk;
        Cri = user.cri;
        criValue = user.criValue;
        AdDef = user.phyDef;
        ApDef = user.magDef;
        ConRes = user.conRes;
        HpRec = user.hpRec;
        MpRec = user.mpRec;
        roleLevel = user.level;
        ulx = user.ulx;
        subTeam = user.subteam;
        firstSurWeaopn = user.equips;

        roleEnum = RoleEnum.Down;

        // Experience state is derived from the level. For example, a unit at level 5 gets ExpLv 5,
        // CurrentLvExp 0, and RoleAllExp equal to the LvUpExp of SlgLvSheet row 4. Level 0 or 1
        // gives RoleAllExp 0.
        ExpLv = roleLevel;
        CurrentLvExp = 0;
        RoleAllExp = GetCurrentLvMaxExp(roleLevel);

        warFogRange = user.view;
        // The displayed fog range starts equal to the real range, so no step animation is queued
        // when the unit is created.
        changeWarFogRange = warFogRange;

        act = user.act;

        // Learned skills are registered only for the unit whose id matches the local player's.
        if (id == PlayerManager.Instance.user.id)
            Skill.AddLearnSkillId(PlayerManager.Instance);

        // The attack type is worked out from the weapon list copied in above, so it must run after
        // myWeapon is set.
        AttType = AnimationManager.Instance.GetActType(myWeapon);

    }

    /// <summary>
    /// 当前迷雾范围（动画使用，前端使用）
    /// </summary>
    public int ChangeWarFogRange
    {
        get { return changeWarFogRange; }
        // Any value of 1 or less is clamped to 1. REFRESH_FOG_RANGE goes out on every assignment,
        // even when the value does not change.
        set
        {
            changeWarFogRange = value;
            if (changeWarFogRange <= 1)
                changeWarFogRange = 1;

            MsgCenter.Instance.SendToMsg(new MsgBase((ushort)MsgMacro.REFRESH_FOG_RANGE));
        }
    }

    /// <summary>
    /// 战斗迷雾范围
    /// </summary>
    public int WarFogRange
    {
        get { return warFogRange; }
        set
        {
            // The target range is clamped to at least 1 before the difference is taken, so the
            // step animation never counts below 1.
            if (value <= 1)
                value = 1;
            // num must be computed before warFogRange is overwritten further down. For example,
            // going from 5 to 3 gives num = -2, and the queued job steps the display 5→4→3. Going
            // from 3 to 6 gives num = 3. When num is 0, nothing is queued, but the message at the
            // end is still sent.
            int num = value - warFogRange;
            if (num < 0)
            {
                viewFog.AddRoleQueue(delegate ()
                {
                    // Each queued job adds a new SetInterval component to the game object, passing
                    // -num as the count and a 0.1-second interval. Each tick lowers the displayed
                    // range by one, and the completion callback sets viewFog.IsQue to true.
                    gameObject.AddComponent<SetInterval>().StartFunCount(0f, -num, 0.1f, delegate ()
                    {
                        ChangeWarFogRange -= 1;
                    }, delegate()
                    {
                        //队列
                        viewFog.IsQue = true;
                    });
                });

            }
            if (num > 0)
            {
                viewFog.AddRoleQueue(delegate ()
                {
                    // This is the mirror of the shrinking case: num is passed as the count and
                    // each tick raises the displayed range by one.
                    gameObject.AddComponent<SetInterval>().StartFunCount(0f, num, 0.1f, delegate ()
                    {
                        ChangeWarFogRange += 1;
                    }, delegate()
                    {
                        //队列
                        viewFog.IsQue = true;
                    });
                });
            }
                

            // The real range changes right away, while ChangeWarFogRange catches up later as the
            // queue runs. Readers of WarFogRange therefore see the new value before the fog
            // visuals do.
            warFogRange = value;

            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_NEEWWARFOGRANGE, id, warFogRange));
        }
    }

    /// <summary>
    /// 复活次数
    /// </summary>
    public int ReliveNum
    {
        get { return reliveNum; }
        set
        {
            // The value is always stored, but the RELIVENUM message is sent only for the local
            // player's unit.
            reliveNum = value;
            if(id == PlayerManager.Instance.user.id)
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.RELIVENUM, reliveNum));
        }
    }

    /// <summary>
    /// 初始化生命次数
    /// </summary>
    /// <param name="type">地图类型</param>
    public void InitReliveNum(MapType type,int _mapId = 0)
    {
        //1V1 3V3 10V10
        if ((type == MapType.Map3V3 || type == MapType.Map10V10) && PvproomASheet.Get((int)type) != null)
        {
            // Sets the reliveNum field directly, so no RELIVENUM message is sent. Map3V3 and
            // Map10V10 look up PvproomASheet by the map type's int value. The three 50V50 variants
            // read PvproomBSheet rows 1, 2 and 3. BeingSingle reads PvpRoomcSheet by _mapId. If no
            // branch matches or the row is missing, reliveNum keeps its old value.
            PvproomASheet proomASheet = PvproomASheet.Get((int)type);
            reliveNum = proomASheet.Life;
        }
        //50方式
        else if (type == MapType.Map50V50 && PvproomBSheet.Get(1) != null)
        {
            PvproomBSheet proomBSheet = PvproomBSheet.Get(1);
            reliveNum = proomBSheet.Life;
        }
        else if (type == MapType.Map50V50_2 && PvproomBSheet.Get(2) != null)
        {
            PvproomBSheet proomBSheet = PvproomBSheet.Get(2);
            reliveNum = proomBSheet.Life;
        }
        else if (type == MapType.Map50V50_3 && PvproomBSheet.Get(3) != null)
        {
            PvproomBSheet proomBSheet = PvproomBSheet.Get(3);
            reliveNum = proomBSheet.Life;
        }
        //1V1混战
        else if (type == MapType.BeingSingle && PvpRoomcSheet.Get(_mapId) != null)
        {
            PvpRoomcSheet proomBSheet = PvpRoomcSheet.Get(_mapId);
            reliveNum = proomBSheet.Life;
        }
    }

    /// <summary>
    /// 物攻
    /// </summary>
    public int AdAtt1
	{
		get{ return AdAtt;}
		// This setter and the matching stat setters below (ApAtt1 through MpRec1, and CriValue)
		// all behave the same way: store the value, then send their own message with the unit id
		// and the new value. None of them check whether the value actually changed.
		set
		{
			AdAtt = value;
			MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_AD_ATT_V, id, AdAtt));
		}
	}
	/// <summary>
	/// 魔攻
	/// </summary>
	public int ApAtt1
	{
		get{ return ApAtt;}
		set
		{
			ApAtt = value;
			MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_AP_ATT_V, id, ApAtt));
		}
	}
	/// <summary>
	/// 暴击率(万分比)
	/// </summary>
	public int Cri1
	{
		get{ return Cri;}
		set
		{
			Cri = value;
			MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_CRI_V, id, Cri));
		}
	}
	/// <summary>
	/// 物防
	/// </summary>
	public int AdDef1
	{
		get{ return AdDef;}
		set
		{
			AdDef = value;
			MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_AD_DEF_V, id, AdDef));
		}
	}
	/// <summary>
	/// 魔防
	/// </summary>
	public int ApDef1
	{
		get{ return ApDef;}
		set
		{
			ApDef = value;
			MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_AP_DEF_V, id, ApDef));
		}
	}
	/// <summary>
	/// 控制抗性
	/// </summary>
	public int ConRes1
	{
		get{ return ConRes;}
		set
		{
			ConRes = value;
			MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_CON_RES_V, id, ConRes));
		}
	}
	/// <summary>
	/// 生命回复
	/// </summary>
	public int HpRec1
	{
		get{ return HpRec;}
		set
		{
			HpRec = value;
			MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_HP_REC_V, id, HpRec));
		}
	}
	/// <summary>
	/// 法力回复
	/// </summary>
	public int MpRec1
	{
		get{ return MpRec;}
		set
		{
			MpRec = value;
			MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_MP_REC_V, id, MpRec));
		}
	}
	public int Act
    {
		get{ return act;}
		// Act is a plain field wrapper, so changing it sends no message and refreshes no view.
		set
        {
			act = value;
		}
	}
	public int MoveRange
    {
		get{ return moveRange;}
        set
        {
            // Only a real change is applied. When it is, every unit sends UNIT_MOVE_RANGE_V, and
            // the local player's unit also sends MOVERANGE_UPDATE with its terrain key so the
            // movement display can be rebuilt.
            if (moveRange != value)
            {
                moveRange = value;
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_MOVE_RANGE_V, id, moveRange));
                if (id == PlayerManager.Instance.user.id)
                {
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.MOVERANGE_UPDATE, terrainKey));
                }
            }
        }
	}
    public int Hp
    {
        get { return hp; }
        set 
        {
            // The steps run in order: store hp, update the bar fill as hp/maxHp, broadcast hp with
            // maxHp, refresh the local player's portrait, run the death check, then run the
            // low-health check.
            hp = value;

            RoleBase.GetHPMPView().SetHp((float)hp / (float)maxHp);
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_HP_V, id, hp, maxHp));
            //刷新头像

            if (RoleBase.IsMyself())
                MsgCenter.Instance.SendToMsg(new MsgBase((ushort)MsgMacro.REFRESPLAYEHP));

            // Any assignment of 0 or below sends RoleDied to BattleManager. This happens on every
            // such set, not only when hp first crosses zero.
            if(Hp <= 0)
                BattleManager.Instance.ProcessMenu(SlgBattleState.RoleDied, RoleBase, null,true);

            if (RoleBase.IsMyself())
            {
                // The effect shows while the unit is alive at or below 30% of max HP. For example,
                // with MaxHp 1000, hp 300 (ratio 0.3) adds it and hp 301 removes it; hp 0 also
                // removes it. isHpdanger makes sure the add and remove messages are each sent only
                // once per crossing.
                if (hp > 0 && (float)hp / (float)MaxHp <= 0.3f)
                {
                    if (!isHpdanger)
                    {
                        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UIEFFECT_ADD, "hpdanger", -1f, RoleBase.terrainKey));
                        isHpdanger = true;
                    }
                }
                else
                {
                    if (isHpdanger)
                    {
                        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UIEFFECT_DEL, "hpdanger"));
                        isHpdanger = false;
                    }                
                }
            }


        }
    }

    /// <summary>
    /// 最大血
    /// </summary>
    public int MaxHp
    {
        get { return maxHp; }
        set 
        {
            maxHp = value;
            // Changing the maximum changes the ratio, so the bar and the low-health check are
            // redone here. For example, with hp 400, raising MaxHp from 1000 to 1500 drops the
            // ratio to about 0.267 and adds the effect. Unlike Hp, this setter has no death check.
            RoleBase.GetHPMPView().SetHp((float)hp / (float)maxHp);
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_HP_V, id, hp, maxHp));

            if (RoleBase.IsMyself())
            {
                if (hp > 0 && (float)hp / (float)MaxHp <= 0.3f)
                {
                    if (!isHpdanger)
                    {
                        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UIEFFECT_ADD, "hpdanger", -1f, RoleBase.terrainKey));
                        isHpdanger = true;
                    }
                }
                else
                {
                    if (isHpdanger)
                    {
                        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UIEFFECT_DEL, "hpdanger"));
                        isHpdanger = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 魔力值
    /// </summary>
    public int Mp
    {
        get { return mp; }
        set 
        {
            // The unit is looked up through BattleManager by id rather than through the RoleBase
            // property used by the other setters.
            RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(id);
            if (roleBase.IsMyself())
            {
                // For the local player, the old and new values are compared before mp is
                // overwritten, and the change is shown as floating text. For example, going from
                // 50 to 30 shows SubMP 20, and going from 30 to 45 shows AddMp 15. An equal value
                // shows no text.
                if (mp > value)
                {
                    int desNum = mp - value;
                    if (roleBase != null)
                    {
                        TextHpMpValue hpMpVlalue = new TextHpMpValue();
                        hpMpVlalue.num = desNum;
                        hpMpVlalue.type = TextType.SubMP;
                        BattleManager.Instance.ProcessMenu(SlgBattleState.RoleHpMpText, roleBase, hpMpVlalue);
                    }
                }

                if (mp < value)
                {
                    int addNum = value - mp;
                    if (roleBase != null)
                    {
                        TextHpMpValue hpMpVlalue = new TextHpMpValue();
                        hpMpVlalue.num = addNum;
                        hpMpVlalue.type = TextType.AddMp;
                        BattleManager.Instance.ProcessMenu(SlgBattleState.RoleHpMpText, roleBase, hpMpVlalue);
                    }
                }
            }
          

            // mp is stored only after both comparisons, because the text needs the old value.
            mp = value;


            if (roleBase.IsMyself())
                MsgCenter.Instance.SendToMsg(new MsgBase((ushort)MsgMacro.REFRESPLAYEHP));

            // The MP fill is updated only when the looked-up unit's ulx is 0. The UNIT_MP_V
            // broadcast below is sent either way.
            if(roleBase.ulx == 0)
                RoleBase.GetHPMPView().SetMp((float)mp / (float)maxMp);
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_MP_V, id, mp, maxMp));
        }
    }
    /// <summary>
    /// 最大魔力值
    /// </summary>
    public int MaxMp
    {
        get { return maxMp; }
        set 
        {
            maxMp = value;
            // The same ulx gate applies here: the bar is redrawn with the new maximum only for a
            // unit whose ulx is 0, while the message always goes out.
            if(RoleBase.ulx == 0)
                RoleBase.GetHPMPView().SetMp((float)mp / (float)maxMp);
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_MP_V, id, mp, maxMp));
        }
    }
    /// <summary>
    /// 角色等级
    /// </summary>
    public int RoleLevel
    {
        get { return roleLevel; }
        set 
        {
            // Pushes the new level to the unit's HP/MP view and broadcasts it.
            roleLevel = value;
            RoleBase.GetHPMPView().SetLv(roleLevel);
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_LEVEL_V, id, roleLevel));
        }
    }
    /// <summary>
    /// 角色总经验
    /// </summary>
    public int RoleAllExp
    {
        get { return roleAllExp; }
        // RoleAllExp, CurrentLvExp and ExpLv are plain wrappers that send no messages. InitInfo
        // seeds them from the level.
        set { roleAllExp = value; }
    }
    /// <summary>
    /// 当前等级经验
    /// </summary>
    public int CurrentLvExp
    {
        get { return currentLvExp; }
        set { currentLvExp = value; }
    }
    /// <summary>
    /// 升级
    /// </summary>
    public int ExpLv
    {
        get { return expLv; }
        set { expLv = value; }
    }

    /// <summary>
    /// 玩家暴击伤害+万份之多少
    /// </summary>
    public int CriValue
    {
        get { return criValue; }
        set 
        {
            criValue = value;
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.UNIT_CRIVALUE, id, criValue));
        }
    }

    /// <summary>
    /// 大小
    /// </summary>
    public int Ulx
    {
        get { return ulx; }
        set { ulx = value; }
    }

    public int SubTeam
    {
        get { return subTeam; }
        set { subTeam = value; }
    }

    /// <summary>
    /// 获取当前等级最大经验
    /// </summary>
    /// <param name="expLv"></param>
    /// <returns></returns>
    public int GetCurrentLvMaxExp(int expLv)
    {
        // Levels 0 and 1 return 0. Any other level reads the LvUpExp of the previous level's
        // SlgLvSheet row, so level 3 reads row 2. A missing row also returns 0.
        if (expLv == 1 || expLv == 0)
            return 0;

        SlgLvSheet slgLvSheet = SlgLvSheet.Get(expLv - 1);
        if (slgLvSheet != null)
            return slgLvSheet.LvUpExp;

        return 0;
    }
    #endregion

    #region 其他方法
    /// <summary>
    /// 获取翅膀ID
    /// </summary>
    /// <returns></returns>
    public int GetWingsID()
    {
        // Returns the gid of the first item in the list whose type equals 9 and whose pos is not
        // FIRSTWEAPON. If no item matches, it returns 0.
        for (int i = 0; i < myWeapon.Count; i++)
        {
            if (myWeapon[i].type == 9 && myWeapon[i].pos != (int)EquipTypeEnum.FIRSTWEAPON)
            {
                return myWeapon[i].gid;
            }
        }
        return 0;
    }
    #endregion
    /// <summary>
    /// 刷新角色属性
    /// </summary>
    /// <param name="buff"></param>
    public void RefreshProperty(Buff buff)
    {
        // Each stat is replaced by the buff's value, not added to it. Because the assignments go
        // through the setters, each one sends its change message, and MoveRange does so only if it
        // differs. time and Act change silently. WarFogRange is applied last and may queue a fog
        // step animation.
        AdAtt1 = buff.phyAtk;
        AdDef1 = buff.phyDef;
        HpRec1 = buff.hpRec;
        ApAtt1 = buff.magAtk;
        ApDef1 = buff.magDef;
        MpRec1 = buff.mpRec;
        Cri1 = buff.cri;
        CriValue = buff.criValue;
        ConRes1 = buff.conRes;
        MoveRange = buff.move;
        time = buff.time;
        Act = buff.act;
        WarFogRange = buff.view;

        
        

    }

    public int AttType
    {
        // AttType is set in InitInfo from the weapon list.
        get { return attType; }
        set { attType = value; }
    }
}
