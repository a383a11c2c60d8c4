/*
 * Plays a cast skill through to its end. SkillPlaying picks one of three delivery paths from the
 * skill sheet: caster movement with deferred damage, a flying track effect that applies its hit on
 * landing, or immediate damage followed by repeated effect bursts. A step queued on skillEnd then
 * sends the caster to ReadTheArticle. If the caster is hit while casting, RoleDamageProcess clears
 * that queue and substitutes a knock-back follow-up (queued on attackMoveEnd, which
 * SkillAttackMove releases) or stiffness. The stealth and no-attack buff states entered and left
 * by SkillBuff live here too. Delays use SetInterval components added to the caster's GameObject.
 */
using DG.Tweening;
using UnityEngine;
using protobuf;

public class SkillPlaying : BattleTree, BattleInterfaceBase,BI_RoleDied
{
    /// <summary>
    /// Adds four child states keyed by SlgBattleState, then registers itself with BattleManager as
    /// the interface for SkillPlaying so that death callbacks for that state reach RoleDiedProcess.
    /// </summary>
    public SkillPlaying(string name) : base(name)
    {
        SkillAttackMove AttackMove = new SkillAttackMove("技能攻击位移");
        SkillBarrier Skillbarrier = new SkillBarrier("技能障碍物生成");
        SkillDamage SkillDamage = new SkillDamage("技能伤害");
        SkillBuff skillBuff = new SkillBuff("技能buff");

        Add(SlgBattleState.SkillAttackMove, AttackMove);
        Add(SlgBattleState.SkillBarrier, Skillbarrier);
        Add(SlgBattleState.SkillDamage, SkillDamage);
        Add(SlgBattleState.SkillBuff, skillBuff);

        BattleManager.Instance.AddBattleInterface(SlgBattleState.SkillPlaying, this);
    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        // data must be a boxed int skill id; any other type throws on unboxing.
        int currentUseSkillId = (int)data;
        // The target cell is the key stored at the current choice index in the role's skill choice
        // value.
        int chioseKeyIndex = roleBase.Skill.skillChioseValue.skillChioseKeyIndex;
        string chioseKey = roleBase.Skill.skillChioseValue.GetSkillChioseKeyIndex(chioseKeyIndex);

        SlgSkillSheet slgSkill = roleBase.Skill.GetSlgSkill(currentUseSkillId);

        roleBase.GetAnimator().RolePlayAnimator(RoleAnimation.PlayOn, 0, roleBase.roleEnum);

        // Queued end step: when skillEnd is released, the caster enters ReadTheArticle with its
        // own time. Each branch below decides when that release happens.
        roleBase.skillEnd.AddRoleQueue(() =>
        {
            BattleManager.Instance.ProcessMenu(SlgBattleState.ReadTheArticle, roleBase, roleBase.time);
        });

        //伤害所有目标时间在动画里面已经
        if (slgSkill.AtkMove == "1" || slgSkill.AtkMove == "2" || slgSkill.AtkMove == "3")
        {
            // Damage is deferred onto the roleDamage queue rather than applied now, and then the
            // caster's movement playback starts. No End timer is set in this branch.
            roleBase.roleDamage.AddRoleQueue(() =>
            {
                ProcessDamage(roleBase, slgSkill, 0, chioseKey);
            });

            roleBase.casterMove.PlayClent();
        }
        else if (slgSkill.TrackEF != "0")
        {
            GameObject effectTarget = null;
            GameObject go = GameObject.Find("null");
            Vector3 gotopos = TerrainManager.Instance.GetTerrainPos(chioseKey, go);

            float distance = Vector2.Distance(roleBase.transform.localPosition, go.transform.localPosition) / 60f;//特效飞行距离
            // Subtracting 180 from the caster-to-target angle gives the z rotation applied to the
            // projectile below.
            float angle = roleBase.AngleTwoPoint(roleBase.transform.position, gotopos) - 180;//转向
            // distance is the local-position gap divided by 60, multiplied by CoBG and 0.001. For
            // example, a gap of 300 with CoBG 200 gives 5 × 200 × 0.001 = 1 second.
            float flyTime = ((float)distance * (float)slgSkill.CoBG) * 0.001f + 0f;//飞行时间

            // Zero occurs when CoBG is 0 or the positions coincide; 0.05 s keeps the tween from
            // having zero length.
            if (flyTime == 0)
            {
                flyTime = 0.05f;
            }

            
            // The effect is created for the target key but then positioned on the caster's cell,
            // so it starts at the caster and travels to gotopos.
            effectTarget = EffectManager.Instance.ShowEffect(slgSkill.TrackEF, chioseKey, -1);

            if (effectTarget != null)
            {
                TerrainManager.Instance.SetTerrainPos(roleBase.terrainKey, effectTarget, TransType.EffectFront, 0, 0, 0);
                
                effectTarget.transform.localEulerAngles = new Vector3(0, 0, angle);

                // A nonzero TrackEFHigh flies along a Bezier arc of that height; zero uses a
                // straight DOMove. Both paths apply the landing effects and then remove the
                // projectile from the play list.
                if(slgSkill.TrackEFHigh!=0)
                {
                    Bezier.SetSlerp(effectTarget.gameObject, effectTarget.transform.position, gotopos, slgSkill.TrackEFHigh, flyTime,true, () =>
                    {
                        ProcessTrackEFDamage(roleBase, slgSkill, chioseKey);
                        EffectManager.Instance.effectObj.RemovePlayList(effectTarget, slgSkill.TrackEF);
                    });
                }
                else
                {
                    effectTarget.transform.DOMove(gotopos, flyTime).OnComplete(() =>
                    {
                        ProcessTrackEFDamage(roleBase, slgSkill, chioseKey);
                        EffectManager.Instance.effectObj.RemovePlayList(effectTarget, slgSkill.TrackEF);
                    });
                }
            }

            

            if (slgSkill.TrackSD != "0" && BattleManager.Instance.IsCameraRange(roleBase.transform))
            {
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.Mine_SOUND, slgSkill.TrackSD, 8f, roleBase.terrainKey));
            }

            // The end timer runs independently of the flight. After End milliseconds (1500 → 1.5
            // s), skillEnd is released, whether or not the projectile has landed.
            roleBase.gameObject.AddComponent<SetInterval>().StartFun(slgSkill.End / 1000f, () =>
            {
                roleBase.skillEnd.DeRoleQueue();
            });
        }
        else
        {
            int middleIndex = (roleBase.Skill.skillNode.Count / 2);
            MoveNode manNode = roleBase.Skill.skillNode[middleIndex];
            RoleEnum v_Enum = roleBase.roleEnum;

            // A single-hit skill shows its effect once. A multi-hit skill shows the first hit now
            // and hands the interval, CoTimes - 1 and the interval again to StartFunCount for the
            // remaining bursts. For example, CoTimes 3 with CoInterval 400 passes 0.4 s and 2.
            if (slgSkill.CoTimes == 1)
            {
                ProcessDamage(roleBase, slgSkill, 1, chioseKey);
            }
            else
            {
                ProcessDamage(roleBase, slgSkill, 0, chioseKey);
                roleBase.gameObject.AddComponent<SetInterval>().StartFunCount(slgSkill.CoInterval / 1000f, slgSkill.CoTimes - 1, slgSkill.CoInterval / 1000f, () =>
                {
                    // Repeated bursts only show the effect and sound; they neither set
                    // casterHit.IsQue nor run the new-player check.
                    GameObject effect = EffectManager.Instance.ShowEffect(slgSkill.CoEF, chioseKey, 8f);

                    if (effect != null)
                    {
                        // FromCen "0" places the effect on the chosen cell. Otherwise it goes on
                        // the middle entry of skillNode, which is index 2 for 5 nodes.
                        if (slgSkill.FromCen == "0")
                        {
                            TerrainManager.Instance.SetTerrainPos(chioseKey, effect, TransType.EffectFront, 0, 0, 0);
                        }
                        else
                        {
                            int nodeIndex = (roleBase.Skill.skillNode.Count / 2);
                            MoveNode node = roleBase.Skill.skillNode[nodeIndex];

                            TerrainManager.Instance.SetTerrainPos(node.key, effect, TransType.EffectFront, 0, 0, 0);
                        }

                        // Ray skills (RangeType "1") rotate the effect to the caster's facing
                        // through GetAngle.
                        if (slgSkill.RangeType == "1")
                        {
                            effect.transform.localEulerAngles = new Vector3(0, 0, GetAngle(roleBase.roleEnum, slgSkill.ABC, roleBase));
                        }
                    }

                    if (slgSkill.CoSD != "0" && BattleManager.Instance.IsCameraRange(roleBase.transform))
                    {
                        MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.Mine_SOUND, slgSkill.CoSD, 8f, chioseKey));
                    }
                }, null);
            }

            roleBase.gameObject.AddComponent<SetInterval>().StartFun(slgSkill.End / 1000f, () =>
            {
                roleBase.skillEnd.DeRoleQueue();
            });
        }


        // Set after every branch, so the role reports SkillPlaying while the delays and tweens
        // run.
        roleBase.currentBattleState = SlgBattleState.SkillPlaying;
    }

    public override void Display(int depth)
    {

    }

   

    /// <summary>
    /// Called when the caster is hit mid-skill. data is a SlgSkillSheet whose ID is re-resolved
    /// through the role's own skill list.
    /// </summary>
    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
        SlgSkillSheet skill = (SlgSkillSheet)data;
        skill = roleBase.Skill.GetSlgSkill(skill.ID);

        if (skill.HitMove != "0")
        {
            // Clearing skillEnd drops the ReadTheArticle step queued in ProcessEvent. The
            // follow-up then waits on attackMoveEnd until SkillAttackMove's tween completes:
            // stiffness adds HitStiff to roleBase.time, and no stiffness goes to RoleMoveRule.
            roleBase.skillEnd.Clear();

            roleBase.attackMoveEnd.AddRoleQueue(() =>
            {
                if (skill.HitStiff != 0)
                {
                    BattleManager.Instance.ProcessMenu(SlgBattleState.ReadTheArticle, roleBase,skill.HitStiff + roleBase.time);
                }
                else
                {
                    BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveRule, roleBase);
                }
            });

            Debuger.Log("playing: 位移状态");
            return;
        }

        // Stiffness without displacement replaces the skill end at once. If both HitMove and
        // HitStiff are unset, skillEnd stays as it is and the skill finishes normally.
        if (skill.HitStiff != 0)
        {
            roleBase.skillEnd.Clear();

            BattleManager.Instance.ProcessMenu(SlgBattleState.ReadTheArticle, roleBase, skill.HitStiff + roleBase.time);
            return;
        }

        Debuger.Log("playing: 僵直状态");
    }

    /// <summary>
    /// Maps the caster's facing to a fixed effect rotation in degrees. Any RoleEnum other than the
    /// four directions returns 0.
    /// </summary>
    private float GetAngle(RoleEnum type, int angelType = 0, RoleBase roleBase = null)
    {
        switch (type)
        {
            case RoleEnum.Up:
                return 305;
            case RoleEnum.Down:
                return 125;
            case RoleEnum.Left:
                return 55;
            case RoleEnum.Right:
                return 235;
        }
        return 0;
    }

    /// <summary>
    /// Landing step of a track effect, with the same effect, sound and new-player steps as
    /// ProcessDamage.
    /// </summary>
    private void ProcessTrackEFDamage(RoleBase roleBase,SlgSkillSheet slgSkill,string chioseKey)
    {
        // The caster's hit queue is flagged before any effect is shown.
        roleBase.casterHit.IsQue = true;

        GameObject effect = EffectManager.Instance.ShowEffect(slgSkill.CoEF, chioseKey, 8f);

        if (effect != null)
        {

            if (slgSkill.FromCen == "0")
            {
                TerrainManager.Instance.SetTerrainPos(chioseKey, effect, TransType.EffectFront, 0, 0, 0);
            }
            else
            {
                int middleIndex = (roleBase.Skill.skillNode.Count / 2);
                MoveNode node = roleBase.Skill.skillNode[middleIndex];

                TerrainManager.Instance.SetTerrainPos(node.key, effect, TransType.EffectFront, 0, 0, 0);
            }

            if (slgSkill.RangeType == "1")
            {
                effect.transform.localEulerAngles = new Vector3(0, 0, GetAngle(roleBase.roleEnum, slgSkill.ABC, roleBase));
            }
        }

        if (slgSkill.CoSD != "0" && BattleManager.Instance.IsCameraRange(roleBase.transform))
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.Mine_SOUND, slgSkill.CoSD, 8f, chioseKey));
        }

        // On the new-player map, hitting the cell of the role looked up by id 111 sends the skill
        // id to the new-player logic.
        if (BattleManager.mapType == MapType.MapNewPlayer)
        {
            RoleBase roleBaseTemp = BattleManager.Instance.GetRoleBaseByName(111);
            if (chioseKey == roleBaseTemp.terrainKey)
            {
                Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.SkillDamange, slgSkill.ID);
            }
        }
    }

    private void ProcessDamage(RoleBase roleBase, SlgSkillSheet slgSkill,int count = 0,string chioseKey = "")
    {
        roleBase.casterHit.IsQue = true;

        // CoEF is shown for 8 seconds for the target key, then positioned by FromCen and rotated
        // for ray skills, exactly as in the repeated bursts.
        GameObject effect = EffectManager.Instance.ShowEffect(slgSkill.CoEF, chioseKey, 8f);

        if (effect != null)
        {
            if (slgSkill.FromCen == "0")
            {
                TerrainManager.Instance.SetTerrainPos(chioseKey, effect, TransType.EffectFront, 0, 0, 0);
            }
            else
            {
                int middleIndex = (roleBase.Skill.skillNode.Count / 2);
                MoveNode node = roleBase.Skill.skillNode[middleIndex];

                TerrainManager.Instance.SetTerrainPos(node.key, effect, TransType.EffectFront, 0, 0, 0);
            }

            if (slgSkill.RangeType == "1")
            {
                effect.transform.localEulerAngles = new Vector3(0, 0, GetAngle(roleBase.roleEnum, slgSkill.ABC, roleBase));
            }
        }

        if (slgSkill.CoSD != "0" && BattleManager.Instance.IsCameraRange(roleBase.transform))
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.Mine_SOUND, slgSkill.CoSD, 8f, chioseKey));
        }

        if (BattleManager.mapType == MapType.MapNewPlayer)
        {
            RoleBase roleBaseTemp = BattleManager.Instance.GetRoleBaseByName(111);
            if (chioseKey == roleBaseTemp.terrainKey)
            {
                Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.SkillDamange, slgSkill.ID);
            }
        }

    }

   

    public void RoleDiedProcess(RoleBase roleBase)
    {
        // Drops the queued ReadTheArticle step, so a dead caster's End timer has nothing to
        // release.
        roleBase.skillEnd.Clear();
    }

    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {
    }
}

/// <summary>
/// No-attack state: ProcessEvent adds the Noatk flag and RoleDamageProcess removes it. SkillBuff
/// reaches both through BattleManager.
/// </summary>
public class SkillBuffNoatk : BattleTree
{
    public SkillBuffNoatk(string name) : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
       roleBase.Buff.AddBuff(RoleBuff.Noatk);
    }

    public override void Display(int depth)
    {

    }

    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
       roleBase.Buff.RemoveBuff(RoleBuff.Noatk);
    }

    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {

    }
}

/// <summary>
/// Every handler is empty, so entering or leaving this state changes nothing.
/// </summary>
public class SkillBuffRaptor : BattleTree
{
    public SkillBuffRaptor(string name) : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {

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

/// <summary>
/// Stealth state: on entry it adds the flag, hides the role's UI and buff display, and reapplies
/// the role colour. RoleDamageProcess reverses each step in the same order.
/// </summary>
public class SkillBuffStealth : BattleTree
{
    public SkillBuffStealth(string name) : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        Debuger.Log("进入隐身：" + roleBase.roleName);

        roleBase.Buff.AddBuff(RoleBuff.Stealth);
        roleBase.SetRoleUI(false);
        roleBase.Buff.SetBuff(false);
        roleBase.GetAnimator().SetRoleColor();
    }

    public override void Display(int depth)
    {

    }

    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
        roleBase.Buff.RemoveBuff(RoleBuff.Stealth);
        roleBase.SetRoleUI(true);
        roleBase.Buff.SetBuff(true);
        roleBase.GetAnimator().SetRoleColor();
    }

    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {

    }
}
