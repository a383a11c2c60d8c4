/*
 * Starts a skill's warm-up for a role. It records the chosen skill and tile, turns the role toward
 * the tile, plays the attack animation, starts the cooldown, warm-up effect and sound, and works
 * out the skill's target tiles. Timers set to WarmUp in milliseconds then send
 * NFC_NOTIFY_SKILL_DIRECT for the local player, and move on to SkillPlaying for roles with Ulx
 * above zero or on the new-player map. A hit during warm-up with knock-back or stiffness cancels
 * the cast into a stiffness bar or back to RoleMoveRule.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Payload for this state: the chosen tile key and the skill id.
/// </summary>
public class SkillValue
{
    public string chioseKey;
    public int skillId;
}


/// <summary>
/// 施法者准备施法 在原地读条 根据id去查找技能 定位范围
/// </summary>
public class SkillCasterReady : BattleTree, BattleInterfaceBase, BI_RoleDied
{
    public SkillCasterReady(string name) : base(name)
    {
        BattleManager.Instance.AddBattleInterface(SlgBattleState.SkillCasterReady, this);
    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        SkillValue skill = (SkillValue) data;

        // chioseSkillId is what SkillCasterMove later reads to find the skill.
        roleBase.Skill.chioseSkillId = skill.skillId;
        roleBase.Skill.skillChioseValue.AddSkillChioseKeyIndex();
        roleBase.Skill.skillChioseValue.SetSkillChioseKeyIndex(skill.chioseKey);


        SlgSkillSheet slgSkill = roleBase.Skill.GetSlgSkill(skill.skillId);

        // Facing changes only when GetSkillDirect gives a direction other than Null; otherwise the
        // last facing is kept.
        RoleEnum dire = roleBase.GetSkillDirect(roleBase.currentKey, skill.chioseKey);
        if (dire != RoleEnum.Null)
        {
            roleBase.SetRoleEnum(dire);
        }

        // Act is parsed with int.Parse, which throws on non-numeric text, and the result is passed
        // to the attack animation.
        roleBase.GetAnimator().RolePlayAnimator(RoleAnimation.Attack, int.Parse(slgSkill.Act), roleBase.roleEnum);
        if (roleBase.IsMyself())
        {
            roleBase.Skill.AddSkillCD(slgSkill.ID);
        }

        // "0" means no warm-up effect or sound. The effect lasts WarmUp in seconds (1500 gives 1.5
        // s) and is placed on the role's tile in front.
        if (slgSkill.WarmUpEF != "0")
        {
            roleBase.Skill.WarmEffect = EffectManager.Instance
                                                     .ShowEffect(slgSkill.WarmUpEF, roleBase.terrainKey,
                                                                 slgSkill.WarmUp / 1000f);
            if (roleBase.Skill.WarmEffect != null)
            {
                TerrainManager.Instance
                              .SetTerrainPos(roleBase.terrainKey, roleBase.Skill.WarmEffect, TransType.EffectFront);
            }
        }

        if (slgSkill.WarmUpSD != "0")
        {
            // The sound is sent only when the role's transform is within the camera range.
            if (BattleManager.Instance.IsCameraRange(roleBase.transform))
            {
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(Command.PLAY_SHARE_SOUND,
                                                               slgSkill.WarmUpSD, (float) 8, roleBase.terrainKey));
            }
        }

        // currentUserSkillId holds the cast skill ID during warm-up.
        roleBase.Skill.currentUserSkillId = slgSkill.ID;
        // When the warm-up ends, only the local player's role sends NFC_NOTIFY_SKILL_DIRECT with
        // the skill id.
        roleBase.gameObject.AddComponent<SetInterval>().StartFun(slgSkill.WarmUp / 1000f, () =>
                                                                                          {
                                                                                              if (roleBase.IsMyself())
                                                                                              {
                                                                                                  MsgCenter.Instance
                                                                                                          .SendToMsg(new MsgBaseObject(Command
                                                                                                                                               .NFC_NOTIFY_SKILL_DIRECT,
                                                                                                                                       skill.skillId));
                                                                                              }
                                                                                          });
        // The target tiles are stored on the role's skill set as skillNode, replacing any left
        // from range selection.
        roleBase.Skill.skillNode = roleBase.SkillRangeList(slgSkill, skill.chioseKey);

        // An EW of "1" also shows a warning range, passing the same SkillValue on.
        if (slgSkill.EW == "1")
        {
            BattleManager.Instance.ProcessMenu(SlgBattleState.SkillWarningRange, roleBase, skill, false);
        }

        // The role's state is set last, after the warning range request.
        roleBase.currentBattleState = SlgBattleState.SkillCasterReady;

        // After the warm-up, roles with Ulx above zero go on to SkillPlaying with the skill ID.
        if (roleBase.Ulx > 0)
        {
            roleBase.gameObject.AddComponent<SetInterval>().StartFun((slgSkill.WarmUp) / 1000f,
                                                                     () =>
                                                                     {
                                                                         BattleManager.Instance.ProcessMenu(SlgBattleState
                                                                                                                    .SkillPlaying,
                                                                                                            roleBase, slgSkill.ID, false);
                                                                     });
        }

        //在线观战4.1  自动执行技能无视方向
        if (BattleManager.mapType == MapType.MapNewPlayer)
        {
            // The new-player map does the same for every role, regardless of Ulx.
            roleBase.gameObject.AddComponent<SetInterval>().StartFun((slgSkill.WarmUp) / 1000f,
                                                                     () =>
                                                                     {
                                                                         BattleManager.Instance.ProcessMenu(SlgBattleState
                                                                                                                    .SkillPlaying,
                                                                                                            roleBase, slgSkill.ID, false);
                                                                     });
        }
    }

    public override void Display(int depth)
    {
    }

    // 在伤害包中播放伤害 导致反击 暂时在 SkillCasterReady播放被击 ，正在施法时不会播伤害动画及反击
    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
        // Unlike the other states, the sheet passed in is used as is, with no lookup through the
        // role's skill set.
        SlgSkillSheet skill = (SlgSkillSheet) data;

        // On knock-back, the role drops to idle if alive and the warm-up effect is removed at
        // once; the next state waits on attackMoveEnd.
        if (skill.HitMove != "0")
        {
            if (roleBase.Hp > 0)
            {
                roleBase.GetAnimator().RolePlayAnimator(RoleAnimation.Idle, 0, roleBase.roleEnum);
            }

            if (roleBase.Skill.WarmEffect != null)
            {
                EffectManager.Instance.effectObj.RemovePlayList(roleBase.Skill.WarmEffect, skill.WarmUpEF);
            }

            roleBase.attackMoveEnd.AddRoleQueue(() =>
                                                {
                                                    if (skill.HitStiff != 0)
                                                    {
                                                        // A nonzero HitStiff enters ReadTheArticle with
                                                        // HitStiff plus roleBase.time as the bar time; zero
                                                        // returns to RoleMoveRule.
                                                        BattleManager.Instance.ProcessMenu(SlgBattleState.ReadTheArticle,
                                                                                           roleBase,
                                                                                           skill.HitStiff + roleBase.time, false);
                                                    }
                                                    else
                                                    {
                                                        BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveRule,
                                                                                           roleBase);
                                                    }
                                                }
                                               );
        }
        else
        {
            // Without knock-back, only a nonzero HitStiff interrupts the cast; a HitStiff of 0
            // leaves the warm-up and its timers running.
            if (skill.HitStiff != 0)
            {
                if (roleBase.Hp > 0)
                {
                    roleBase.GetAnimator().RolePlayAnimator(RoleAnimation.Idle, 0, roleBase.roleEnum);
                }

                if (roleBase.Skill.WarmEffect != null)
                {
                    EffectManager.Instance.effectObj.RemovePlayList(roleBase.Skill.WarmEffect, skill.WarmUpEF);
                }

                BattleManager.Instance.ProcessMenu(SlgBattleState.ReadTheArticle, roleBase,
                                                   skill.HitStiff + roleBase.time, false);
            }
        }
    }


    public void RoleDiedProcess(RoleBase roleBase)
    {
        
    }
    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {
       
    }
}
