/*
 * Holds one role's skill state: its skill ids, a per-role copy of each skill's config with weapon
 * effects applied, and remaining cooldowns keyed by skill id. Configs are cached lazily by
 * GetSlgSkill and rebuilt by UpdateConfigSkillId; cooldowns are added on use, counted down by
 * MinusCD, dropped by RemoveCD once at zero, and carried over to the next level by SkillLevelUpCD.
 * IsSkillUse combines HP, MP, cooldown and the Noatk buff, and the AI picks the first skill that
 * passes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// 头顶选择标记
/// </summary>
public class SkillChioseValue
{
    /// <summary>
    /// A ring of 100 keys: the index grows without bound and is reduced modulo 100 on every access,
    /// e.g. index 103 writes slot 3 over the key stored there; it must stay non-negative.
    /// </summary>
    public int skillChioseKeyIndex = 0;

    public string[] skillChioseKey = new string[100];
    public  void AddSkillChioseKeyIndex()
    {
        skillChioseKeyIndex++;
    }

    public void SetSkillChioseKeyIndex(string key)
    {
        skillChioseKey[skillChioseKeyIndex%100] = key;
    }

    public string GetSkillChioseKeyIndex(int index)
    {
        return skillChioseKey[index % 100];
    }
}

public class UnitSkillBase
{
    public RoleBase role;
    public List<int> skillId = new List<int>();
    /// <summary>
    /// Skill id to remaining cooldown count; a skill counts as in cooldown while it has an entry,
    /// whatever the value.
    /// </summary>
    public Dictionary<int, int> skillCD = new Dictionary<int, int>();
    /// <summary>
    /// 技能配置
    /// </summary>
    public Dictionary<int, SlgSkillSheet> slgSkill = new Dictionary<int, SlgSkillSheet>();
    public SkillChioseValue skillChioseValue = new SkillChioseValue();
    /// <summary>
    /// 技能施放时会清空重排序
    /// </summary>
    public List<string> skillChioseList = new List<string>();

    public int currentChioseSkillId = 0;
    /// <summary>
    /// The skill skipped by the next MinusCD; MinusCD resets it to -1.
    /// </summary>
    public int currentUserSkillId = 0;
    /// <summary>
    ///操作ai id
    /// </summary>
    public int chioseSkillId = 0;
    public List<MoveNode> skillNode;

    /// <summary>
    /// 技能升级动画
    /// </summary>
    public int skillLevelUpPos;

    public int chiosePos = 0;

    /// <summary>
    /// 升级动画
    /// </summary>
    public GameObject WarmEffect;

    public UnitSkillBase(RoleBase role)
    {
        this.role = role;
    }

    public bool IsChioseKey(string key)
    {
        if(skillChioseList.Contains(key))
        {
            return true;
        }
        return false;
    }

    public virtual void AddSkillId(int id)
    {
        if (!skillId.Contains(id))
        {
            skillId.Add(id);
            AddSkillConfig(id);
        }
    }

    /// <summary>
    /// 是否在CD中
    /// </summary>
    public virtual bool IsCD(int SkillId)
    {
        if (skillCD.ContainsKey(SkillId))
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    ///添加CD中技能 
    /// </summary>
    public void AddSkillCD(int skillId)
    {
        SlgSkillSheet skill = GetSlgSkill(skillId);
        //CD如果不重复的话，要添加进去
        if (!skillCD.ContainsKey(skillId) && skill.CD > 0)
        {
            skillCD.Add(skillId, skill.CD);
        }
        // The refresh is sent even when nothing was added.
        MsgCenter.Instance.SendToMsg(new MsgBase((ushort)MsgText.SKILLLISTREFRESH));
    }

    public void MinusCD()
    {
        List<int> temp = new List<int>();
        if (skillCD.Count > 0)
        {
            // Keys are copied first because writing a value through the indexer while enumerating
            // Keys can invalidate the enumerator.
            foreach (int key in skillCD.Keys)
            {
                temp.Add(key);
            }

            for (int i = 0; i < temp.Count; i++)
            {
                // The skill just used keeps its full count this round; e.g. a CD of 3 set this
                // turn is still 3 after the call and counts down from the next call on.
                if (skillCD.ContainsKey(temp[i]) && temp[i] != currentUserSkillId)
                {
                    skillCD[temp[i]]--;

                }

            }
        }
        currentUserSkillId = -1;
    }
    /// <summary>
    /// 补充cd
    /// </summary>
    public void SkillLevelUpCD(int skillId)
    {
        //技能升级 CD补充  1级 + 1Lv  --》slgSkillID
        int groupId = skillId - 1;
        int CDnum = 0;
        if (skillCD.ContainsKey(groupId))
        {
            CDnum = skillCD[groupId];
            // Add throws if the new id already has a cooldown, and the lower level's entry stays;
            // e.g. 27 at 2 gives 28 a cooldown of 2.
            skillCD.Add(skillId, CDnum);
            MsgCenter.Instance.SendToMsg(new MsgBase((ushort)MsgText.SKILLLISTREFRESH));
        }
    }

    public void ClearSkillCD()
    {
        skillCD.Clear();
    }

    public void RemoveCD()
    {
		List<int> temp = new List<int>(); 
        if (skillCD.Count > 0)
        {
            // Expired keys are collected first, since removing from the dictionary while
            // enumerating it would throw.
            foreach (int key in skillCD.Keys )
            {
				if( skillCD[key] <= 0)
				{
					temp.Add(key);
				}		
            }
			for(int i =0; i <temp.Count;i++)
			{
				if(skillCD.ContainsKey(temp[i]))
				{
					skillCD.Remove(temp[i]);
				}
			}
        }
        MsgCenter.Instance.SendToMsg(new MsgBase((ushort)MsgText.SKILLLISTREFRESH));
    }

    public int GetSkillCD(int skillId)
    {
        if (skillCD.ContainsKey(skillId))
        {
            return skillCD[skillId];
        }
        return 0;
    }

    //ai选择第一个可用技能
    public void AiChioseSkill()
    {
        // Only desktop and editor builds auto-pick; on iOS, Android and any other platform nothing
        // is sent.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                break;
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
				for (int i = 0; i < skillId.Count; i++)
				{
					SlgSkillSheet skill = SlgSkillSheet.Get(skillId[i]);
					// The range check reads the shared sheet, not the per-role copy, and skips
					// skills whose Range[0] is 0; the message carries the list index and the skill
					// id.
					if (IsSkillUse(skillId[i]) && skill.Range[0] != 0)
					{

						MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgText.SKILLCHIOSE, i, skillId[i]));
						return;
					}
				}
                break;
        }     
    }

    /// <summary>
    /// 强制替换技能
    /// </summary>
    public void ReplaceSkillId(List<int> id)
    {
        skillId.Clear();
        slgSkill.Clear();
        for (int i = 0; i < id.Count; i++)
        {
            AddSkillId(GetFinalSkillId(id[i]));
        }

        // Refreshes BattleManager's roleBase, which need not be this.role.
        BattleManager.Instance.roleBase.UpdateSkill();
    }

    public bool IsHP(int skillId)
    {
        SlgSkillSheet ss = GetSlgSkill(skillId);
        // HP must stay above the cost: with Hp 10 and HPCost 10 the skill is refused.
        if(role.Hp <= ss.HPCost)
        {
            return false;
        }
        return true;
    }

    public bool IsMP(int skillId)
    {
        SlgSkillSheet ss = GetSlgSkill(skillId);
        if (ss.MPCost == 0)
            return true;
        if(role.Mp <ss.MPCost)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 是否技能可用
    /// </summary>
    public bool IsSkillUse(int skillId)
    {
        if(IsHP(skillId) && IsMP(skillId) && !IsCD(skillId) && !role.Buff.IsBuff(RoleBuff.Noatk))
        {
            return true;
        }

        return false;
    }

    public void AddSkillConfig(int id)
    {
        if (!slgSkill.ContainsKey(id))
        {
            SlgSkillSheet  skill = SlgSkillSheet.Get(id);
            if(skill != null)
            {
                // The deep copy lets JudgeItemsInSkill adjust values for the role's weapons
                // without touching the shared sheet entry; ids with no sheet entry are skipped.
                SlgSkillSheet temp = Untils.DeepCopy<SlgSkillSheet>(skill);
                PlayerManager.Instance.JudgeItemsInSkill(temp, role.myWeapon,role.firstSurWeaopn);
                slgSkill.Add(id, temp);
            }
           
        }
    }

    public SlgSkillSheet GetSlgSkill(int id)
    {
        if(slgSkill.ContainsKey(id))
        {
            return slgSkill[id];
        }
        // On a cache miss the config is built as in AddSkillConfig and stored, so later calls
        // return the same object.
        SlgSkillSheet temp = SlgSkillSheet.Get(id);
        SlgSkillSheet skill = Untils.DeepCopy<SlgSkillSheet>(temp);
        PlayerManager.Instance.JudgeItemsInSkill(skill, role.myWeapon,role.firstSurWeaopn);
        slgSkill.Add(id, skill);
        return skill;
    }

    public void UpdateConfigSkillId()
    {
        // Rebuilds every listed skill's copy from the sheet, so weapon changes are applied again;
        // existing entries are replaced rather than modified.
        for (int i = 0; i < skillId.Count; i++)
        {
            if (slgSkill.ContainsKey(skillId[i]))
            {
                SlgSkillSheet temp = SlgSkillSheet.Get(skillId[i]);
                slgSkill[skillId[i]] = Untils.DeepCopy<SlgSkillSheet>(temp);
                PlayerManager.Instance.JudgeItemsInSkill(slgSkill[skillId[i]], role.myWeapon,role.firstSurWeaopn);
            }
            else
            {
                SlgSkillSheet temp = SlgSkillSheet.Get(skillId[i]);
                SlgSkillSheet skill = Untils.DeepCopy<SlgSkillSheet>(temp);
                PlayerManager.Instance.JudgeItemsInSkill(skill, role.myWeapon,role.firstSurWeaopn);
                slgSkill.Add(skillId[i], skill);
            }
        }
    }

    /// <summary>
    /// 地图有没有需要的角色
    /// </summary>
    public bool IsSkillChioseObject(string[] obj, RoleBase role,string key, Dictionary<string, TerrainValue> terrainValue)
    {
        for (int i = 0; i < obj.Length; i++)
        {
            // Each code in obj tests the cell at key: 1 an enemy unit or enemy crystal, 2 an
            // obstacle, 3 a local-team unit. The first passing test returns true; a key missing
            // from terrainValue passes none.
            switch (obj[i].ToString())
            {
                case "1":
                    if (terrainValue.ContainsKey(key))
                    {
						//这些配置只会捕获非障碍物的
						if(terrainValue[ key ].role != null)
						{
							// Units are tested with IsMyTeam, while crystals compare against the
							// team of the role parameter, which hides the role field here.
							if (terrainValue [key].type == TerrainType.all && !(terrainValue [key].role.IsMyTeam ())) 
							{
								//敌方单位
								return true;
							}
							else if (terrainValue [key].type == TerrainType.crystal && terrainValue [key].role.cryInfo.Team != role.team) 
							{
								//敌方水晶
								return true;
							} 
						}
                    }
                    break;
                case "2":
                    if(terrainValue.ContainsKey(key))
                    {
                        if (terrainValue[key].type == TerrainType.obstacle)
                        {
                            return true;
                        }
                    }
                    break;
                case "3":
                    if (terrainValue.ContainsKey(key))
                    {
						if(terrainValue[ key ].role != null)
						{
							if (terrainValue [key].type == TerrainType.all && terrainValue [key].role.IsMyTeam ()) 
							{
								//我方单位
								return true;
							}
						}
                    }

                    break;
            }
        }
        return false;

    }
	/// <summary>
	/// 获取最新的技能组，返回最后的技能id
	/// </summary>
	/// <returns>The final skill identifier.</returns>
	/// <param name="id">Identifier.</param>
    public int GetFinalSkillId(int id)
    {
        List<protobuf.Skill> temp = PlayerManager.Instance.usedSkills;
        for(int i =0; i <temp.Count;i++)
        {
            int itemIndex = i;
            if(temp[itemIndex].id == id)
            {
                // Each base id owns 25 consecutive ids; nowqh picks a block of 5 and level a slot
                // within it: id 2, nowqh 1, level 3 gives 5 + 2 + 25 + 1 = 33. An id not in
                // usedSkills gives 0.
                return temp[itemIndex].nowqh * 5 + (temp[itemIndex].level - 1) + (id - 1) * 25 + 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// 添加角色学习的技能
    /// </summary>
    public void AddLearnSkillId(PlayerManager player)
    {
		for(int i = 0 ; i < player.LearnSkill.Count ; i++)
		{
			int itemIndex = i;
            // Learned entries are base ids, mapped to their current final ids before they are
            // added.
            AddSkillId(GetFinalSkillId(player.LearnSkill[itemIndex]));
		}
    }

    public void CloseSkillChiose()
    {
        List<string> temp = new List<string>();
        for(int i = 0; i < skillChioseList.Count; i++)
        {
            temp.Add(skillChioseList[i]);
        }

        // The list is emptied before the terrain calls, so it already reads empty while those
        // markers are switched off.
        skillChioseList.Clear();
        
        for (int i = 0; i < temp.Count; i++)
        {
           
				TerrainManager.Instance.SetTerrainSkillChiose(temp[i], false);
            
        }
    }
    
}
