/*
 * Abstract node of a battle tree with a name and child nodes keyed by SlgBattleState; subclasses
 * implement event, damage, leave and display handlers that callers reach through the children map.
 */
using System.Collections.Generic;
using UnityEngine;
public abstract class BattleTree
{

    public Dictionary<SlgBattleState, BattleTree> children = new Dictionary<SlgBattleState, BattleTree>();//默认当前对象包含N个小机器人状态
    //-----------------------------------行为树需要的属性-----------------
    public string name;//状态名字

    public BattleTree(string name)
    {
        this.name = name;
    }
    /// <summary>
    /// Only the first node registered for a key is kept; a later Add with the same key is silently
    /// ignored rather than replacing it.
    /// </summary>
    public void Add(SlgBattleState type, BattleTree s)
    {
        if (!children.ContainsKey(type))
        {
            children.Add(type, s);
        }
    }
    /// <summary>
    /// Removing an absent key does nothing.
    /// </summary>
    public void Remove(SlgBattleState type)
    {
        if (children.ContainsKey(type))
        {
            children.Remove(type);
        }
    }

    public abstract void ProcessEvent(RoleBase roleBase = null, object data = null);


    public abstract void RoleDamageProcess(RoleBase roleBase = null, object data = null);

    public abstract void OnLeaveState(RoleBase roleBase = null, object data = null);

    public abstract void Display(int depth);
}
