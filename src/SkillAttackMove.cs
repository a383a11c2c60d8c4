/*
 * Battle-tree states that apply a skill's results to a role. SkillAttackMove slides a hit role to
 * a new grid cell, SkillBarrier spawns and removes barrier images on the terrain, SkillBuff turns
 * a '|'-separated buff id list into ref-counted effects plus stealth or no-attack sub-states, and
 * SkillDamage applies the hp change, hit effect and sound. Each state casts its untyped data
 * argument to one fixed type, so callers must pass exactly SkillAttackMoveValue,
 * List<protobuf.Barrier>, protobuf.Buff or DamageValue. ProcessEvent applies a result, and for
 * SkillBarrier and SkillBuff, RoleDamageProcess takes it back: it removes destroyed barriers and
 * decrements buff counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Payload for SkillAttackMove: chioseKey is the terrain key the role is pushed to, and time is the
/// tween duration in seconds.
/// </summary>
public class SkillAttackMoveValue
{
    public string chioseKey;
    public float time;

    public SkillAttackMoveValue(string key,float t_Time)
    {
        chioseKey = key;
        time = t_Time;
    }
}

public class SkillAttackMove : BattleTree
{
    public SkillAttackMove(string name) : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        // A direct cast, so any other payload type throws InvalidCastException before anything
        // moves.
        SkillAttackMoveValue temp = (SkillAttackMoveValue)data;

        Debuger.Log("被击的位移：" + temp.chioseKey);

        // An empty key means no displacement, and nothing at all is done.
        if (temp.chioseKey != string.Empty)
        {
            // The scene object found under this name is passed with the key to GetTerrainPos to
            // get the world position of the target cell.
            GameObject go = GameObject.Find("null");
            Vector3 v_GoPos = TerrainManager.Instance.GetTerrainPos(temp.chioseKey,go);

            // Grid ownership moves from the current terrainKey to the target before the tween
            // starts, so the target cell counts as occupied while the role is still sliding toward
            // it.
            roleBase.RoleChangePos(roleBase.terrainKey, temp.chioseKey, false);

            // On completion the tween announces the layer change for the new key and then calls
            // attackMoveEnd.DeRoleQueue. That queue holds the follow-up step that SkillPlaying and
            // SkillRange register in their RoleDamageProcess (stiffness or RoleMoveRule).
            roleBase.transform.DOMove(v_GoPos, temp.time).OnComplete(() =>
            {
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.RoleChangeLayer, temp.chioseKey));
                roleBase.attackMoveEnd.DeRoleQueue();
            });
        }
    }

    public override void Display(int depth)
    {

    }

    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {

    }


    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {

    }
}

public class SkillBarrier : BattleTree
{
    public SkillBarrier(string name) : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        // An empty list places nothing and sends no refresh.
        List<protobuf.Barrier> barrie = (List<protobuf.Barrier>)data;

        Sprite spriteTemp = null;
        bool ReachableRefresh = false;

        for (int i = 0; i < barrie.Count; i++)
        {
            BarrieSheet barriereData = BarrieSheet.Get(barrie[i].bid);

            // The sprite is loaded only from the first barrier's BarrierEF and reused for every
            // barrier in the batch, so one call produces identical images.
            if (spriteTemp == null)
            {
                spriteTemp = UIManager.Instance.ShowSprite("Panel_UINewBattleField", barriereData.BarrierEF, "Panel_UINewBattleField", null);
            }

            // Each barrier is a bare GameObject with a non-raycast UI Image at the sprite's native
            // size. It is named by its xy grid key.
            GameObject barrierTemp = new GameObject();
            barrierTemp.name = barrie[i].xy;
            barrierTemp.AddComponent<UnityEngine.UI.Image>().sprite = spriteTemp;
            barrierTemp.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
            barrierTemp.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
            // Registering under the xy key is what lets RemoveBarrier in RoleDamageProcess drop it
            // later.
            TerrainManager.Instance.SetBarrierKey(barrie[i].xy, barrierTemp);
            TerrainManager.Instance.SetTerrainPos(barrie[i].xy, barrierTemp, TransType.Role, 0, 0, 0);
            barrierTemp.transform.localPosition = new Vector3(barrierTemp.transform.localPosition.x, barrierTemp.transform.localPosition.y, barrierTemp.transform.localPosition.z);

            // Distance is measured from BattleManager's own roleBase, not from the roleBase
            // argument. A barrier 3 cells away with MoveRange 4 sets the flag; one 5 cells away
            // does not.
            if (BattleManager.Instance.roleBase.GetGridRange(BattleManager.Instance.roleBase.terrainKey, barrie[i].xy) <= BattleManager.Instance.roleBase.MoveRange)
            {
                ReachableRefresh = true;
            }
        }

        // Battle_WaitingStart is sent at most once per batch, after every barrier is placed, so
        // the local role's position is re-sent once with all new obstacles present.
        if (ReachableRefresh)
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.Battle_WaitingStart, BattleManager.Instance.roleBase.terrainKey));
        }
    }

    public override void Display(int depth)
    {

    }

    /// <summary>
    /// Receives the barrier list with updated hp. Only entries with hp &lt;= 0 are removed, and any
    /// removal within the local role's move range triggers the same single refresh.
    /// </summary>
    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
        List<protobuf.Barrier> barrie = (List<protobuf.Barrier>)data;

        bool ReachableRefresh = false;

        for (int i = 0; i < barrie.Count; i++)
        {
            if (barrie[i].hp <= 0)
            {
                TerrainManager.Instance.RemoveBarrier(barrie[i].xy);
                if (BattleManager.Instance.roleBase.GetGridRange(BattleManager.Instance.roleBase.terrainKey, barrie[i].xy) <= BattleManager.Instance.roleBase.MoveRange)
                {
                    ReachableRefresh = true;
                }
            }
        }

        if (ReachableRefresh)
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.Battle_WaitingStart, BattleManager.Instance.roleBase.terrainKey));
        }
    }

    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {

    }
}

public class SkillBuff : BattleTree
{
    /// <summary>
    /// Registers the stealth and no-attack child states under their SlgBattleState keys, which
    /// ProcessMenu and BattleManager.RoleDamageProcess below dispatch to.
    /// </summary>
    public SkillBuff(string name) : base(name)
    {
        SkillBuffStealth SkillBuffStealth = new SkillBuffStealth("隐身效果");
        SkillBuffNoatk SkillBuffNoatk = new SkillBuffNoatk("禁魔效果");
        

        Add(SlgBattleState.SkillBuffStealth, SkillBuffStealth);
        Add(SlgBattleState.SkillBuffNoatk, SkillBuffNoatk);
    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {

        protobuf.Buff buffs = (protobuf.Buff)data;

        // buffids is a '|'-separated list of numeric ids, for example "3|12". Each part goes
        // through int.Parse, so a non-numeric part throws FormatException and stops the loop. An
        // empty string skips the loop but still refreshes properties.
        if (buffs.buffids != string.Empty)
        {
            string[] ids = buffs.buffids.Split('|');

            foreach (string s in ids)
            {
                SlgBuffSheet slgBuffSheet = SlgBuffSheet.Get(int.Parse(s));

                if (slgBuffSheet != null)
                {
                    // Sneak and NoAtk are independent flags, so a buff with both enters both
                    // sub-states.
                    if (slgBuffSheet.Sneak == 1)
                    {
                        BattleManager.Instance.ProcessMenu(SlgBattleState.SkillBuffStealth, roleBase, null, false);
                    }

                    if (slgBuffSheet.NoAtk == 1)
                    {
                        BattleManager.Instance.ProcessMenu(SlgBattleState.SkillBuffNoatk, roleBase, null, false);
                    }

                    // Effects are ref-counted per BuffEF name. The first buff with that effect
                    // spawns it with duration -1 and stores num = 1; later buffs with the same
                    // BuffEF only increment num. Two buffs sharing an effect therefore show one
                    // object with num 2.
                    if (roleBase.Buff.buffMgr.GetT(slgBuffSheet.BuffEF) == null)
                    {
                        GameObject go = EffectManager.Instance.ShowEffect(slgBuffSheet.BuffEF, roleBase.terrainKey, -1f);

                        // If ShowEffect returns null, nothing is stored, so the next buff with the
                        // same BuffEF tries to spawn it again.
                        if (go != null)
                        {
                            TerrainManager.Instance.SetTerrainPos(roleBase.terrainKey, go, TransType.EffectFront, 0, 0, 0);
                            BuffValue v = new BuffValue();
                            v.go = go;
                            v.num = 1; 
                            roleBase.Buff.buffMgr.AddTemp(slgBuffSheet.BuffEF, v);
                        }           
                    }
                    else
                    {
                        roleBase.Buff.buffMgr.GetT(slgBuffSheet.BuffEF).num += 1;
                    }
                }
            }
        }

        roleBase.RefreshProperty(buffs);
    }

    public override void Display(int depth)
    {

    }

    /// <summary>
    /// Mirror of ProcessEvent for ending buffs: it leaves the stealth and no-attack states through
    /// their RoleDamageProcess and decrements the effect counts.
    /// </summary>
    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
        protobuf.Buff buffs = (protobuf.Buff)data;

        if (buffs.buffids != string.Empty)
        {
            string[] ids = buffs.buffids.Split('|');

            foreach (string s in ids)
            {
                SlgBuffSheet slgBuffSheet = SlgBuffSheet.Get(int.Parse(s));

                if (slgBuffSheet != null)
                {
                    if (slgBuffSheet.Sneak == 1)
                    {
                        BattleManager.Instance.RoleDamageProcess(SlgBattleState.SkillBuffStealth, roleBase);
                    }

                    if (slgBuffSheet.NoAtk == 1)
                    {
                        BattleManager.Instance.RoleDamageProcess(SlgBattleState.SkillBuffNoatk, roleBase);
                    }

                    BuffValue buffTemp = roleBase.Buff.buffMgr.GetT(slgBuffSheet.BuffEF);

                    if (buffTemp != null)
                    {
                        roleBase.Buff.buffMgr.GetT(slgBuffSheet.BuffEF).num -= 1;

                        // Trace: num 2 → 1 keeps the effect; num 1 → 0 removes the object from the
                        // effect play list and the entry from buffMgr. A BuffEF with no stored
                        // entry is skipped.
                        if (buffTemp.num == 0)
                        {
                            EffectManager.Instance.effectObj.RemovePlayList(buffTemp.go, slgBuffSheet.BuffEF);
                            roleBase.Buff.buffMgr.RemoveTemp(slgBuffSheet.BuffEF);
                        }
                    }
                }  
            }
        }

        // Runs even when buffids is empty, so the properties carried in buffs are applied on every
        // call.
        roleBase.RefreshProperty(buffs);
    }

    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {

    }
}

/// <summary>
/// Input for SkillDamage. num is the signed change (positive for damage, negative for healing) and
/// hp is the resulting hp written to the role. animationHp is passed to SubHp, casterId picks the
/// attacker for the kill message, and isPlaySD gates the hit sound.
/// </summary>
public class DamageValue
{
    public SlgSkillSheet slgSkill;
    public int hp;
    public int animationHp;
    public int num;
    public bool isCrit;
    public int casterId;
    public bool isPlaySD;

    public DamageValue()
    {

    }
}

public class SkillDamage : BattleTree
{
    public SkillDamage(string name) : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        DamageValue temp = (DamageValue)data;

        // num > 0 shows damage and plays Hurt. num < 0 heals by the absolute value, so num -30
        // calls AddHp(30). num 0 does neither but still sets Hp and shows the hit effect.
        if (temp.num > 0)
        {
            roleBase.SubHp(temp.num, temp.hp, temp.animationHp, TextType.SubHp);
            roleBase.GetAnimator().RolePlayAnimator(RoleAnimation.Hurt, 0, roleBase.roleEnum);
        }

        if (temp.num < 0)
        {
            roleBase.AddHp(-temp.num);
        }

        // The supplied hp overwrites whatever SubHp or AddHp left, so the role always ends at
        // temp.hp.
        roleBase.Hp = temp.hp;
        // Sent only for lethal damage to a role other than the local player, and it carries the
        // caster's RoleBase looked up by casterId.
        if (temp.num > 0 && temp.hp <= 0 && !roleBase.IsMyself())
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(WCommand.sGame3_Role, BattleManager.Instance.GetRoleBaseByName(temp.casterId)));

        // The hit effect lasts 6 seconds on the target's cell; a null result skips positioning.
        GameObject effect = EffectManager.Instance.ShowEffect(temp.slgSkill.HitEF, roleBase.terrainKey, 6f);

        if (effect != null)
        {
            TerrainManager.Instance.SetTerrainPos(roleBase.terrainKey, effect, TransType.EffectFront, 0, 0, 0);
        }

        // HitSD "0" means no sound. Otherwise the sound plays only when the target is within
        // camera range and the caller set isPlaySD.
        if (temp.slgSkill.HitSD != "0" && BattleManager.Instance.IsCameraRange(roleBase.transform) && temp.isPlaySD)
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.Mine_SOUND, temp.slgSkill.HitSD, 8f, roleBase.terrainKey));
        }
    }

    public override void Display(int depth)
    {

    }

    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
        
    }


    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {

    }
}
