/*
 * Tracks a role's buff states as a duplicate-free list and holds the visual effect object of each
 * aura buff by string key. The effects follow the role through BuffTargetRole, are shown or hidden
 * through SetBuff with Stealth overriding the requested visibility, and are handed back to the
 * effect manager by ClearBuff.
 */
using UnityEngine;
using System.Collections.Generic;
public class BuffValue
{
    public GameObject go;
    public int num;
}

public class UnitBuffBase
{
    /// <summary>
    /// AddBuff and RemoveBuff keep each RoleBuff in the list at most once.
    /// </summary>
    public List<RoleBuff> buff = new List<RoleBuff>();
    public RoleBase                        role;
    public SingletonDictionary<BuffValue>  buffMgr = new SingletonDictionary<BuffValue>();
    public UnitBuffBase(RoleBase role)
    {
        this.role = role;
    }

    public bool IsBuff(RoleBuff type)
    {
        if (buff.Contains(type))
        {
            return true;
        }
        else
        { 
            return false;
        }
    }

    public void AddBuff(RoleBuff type)
    {
        if(!buff.Contains(type))
        {
            buff.Add(type);
        }
    }

    public void RemoveBuff(RoleBuff type)
    {
        if (buff.Contains(type))
        {
            buff.Remove(type);
        }
    }

    public void BuffTargetRole(Vector3 currentPos)
    {
        foreach (BuffValue b in buffMgr.GetTemp().Values)
        {
            b.go.transform.localPosition = currentPos;
        }
    }

    public void SetBuff(bool isTrue)
    {
        foreach(BuffValue b in buffMgr.GetTemp().Values)
        {
            // Under Stealth the isTrue argument is ignored: effects stay visible for the role's
            // own team and hidden otherwise.
            if(IsBuff(RoleBuff.Stealth))
            {
                if(role.IsMyTeam())
                {
                    EffectManager.Instance.SetEffectHideOrShow(b.go, true);
                }
                else
                {
                     EffectManager.Instance.SetEffectHideOrShow(b.go, false);
                }
            }
            else
            {
                EffectManager.Instance.SetEffectHideOrShow(b.go, isTrue);
            }
            
        }
    }

    /// <summary>
    /// 清除光环buff
    /// </summary>
    public void ClearBuff()
    {
        foreach (string key in buffMgr.GetTemp().Keys)
        { 
			// Each effect is removed from the play list by its key first; buffMgr is cleared only
			// afterwards, so every key is still present during the loop.
			EffectManager.Instance.effectObj.RemovePlayList(buffMgr.GetTemp()[key].go,key);
        }
        buffMgr.Clear();
    }

    
    public void RemoveAllBuff()
    {
        for (int i =0; i< buff.Count; i++)
        {
            if(buff[i] == RoleBuff.Stealth)
            {
                BattleManager.Instance.RoleDamageProcess(SlgBattleState.SkillBuffStealth,role);
                // Setting i to -1 makes the next increment restart the scan at 0, so the list is
                // read again from the start after each call, since the call may change it.
                i = -1;
            }
            else if(buff[i] == RoleBuff.Noatk)
            {
                BattleManager.Instance.RoleDamageProcess(SlgBattleState.SkillBuffNoatk, role);
                i = -1;
            }    
        }
    }

    
}
