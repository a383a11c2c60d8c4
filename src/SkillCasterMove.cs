/*
 * Moves a caster to the tile it chose for a skill whose AtkMove calls for it, then releases the
 * role's damage queue and, after the rest of the skill's End time, its skill-end queue. Type 1
 * slides straight to the tile, type 2 arcs there with trailing ghost copies, and type 3 snaps in
 * place while ghosts fly in from behind. Types 1 and 2 set SkillCasterMove during travel and
 * SkillPlaying on arrival. Both compare the travel time (grids times a per-grid time) with
 * moveTrue.GetTime() and skip the motion when enough time has already passed.
 */
using System;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one Action callback given at construction.
/// </summary>
public class CasterMoveAction
{
    public Action action;

    public CasterMoveAction(Action t_Action)
    {
        action = t_Action;
    }
}


/// <summary>
/// 施法者移动/选定位置
/// </summary>
public class SkillCasterMove : BattleTree
{
    public SkillCasterMove(string name) : base(name)
    {
    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        // data is the chosen tile key. An empty key, or an AtkMove other than 1, 2 or 3, does
        // nothing beyond the lookup.
        string chioseKey = (string)data;

        // The skill comes from chioseSkillId, which SkillCasterReady sets, not from data.
        var skill = roleBase.Skill.GetSlgSkill(roleBase.Skill.chioseSkillId);

        if (skill != null)
        {
            if (chioseKey != string.Empty)
            {
                switch (skill.AtkMove)
                {
                    //瞬移
                    case "1":
                        // This state marks the role as travelling until the move completes.
                        roleBase.currentBattleState = SlgBattleState.SkillCasterMove;
                        // The object found here is passed to GetTerrainPos to resolve the target's
                        // world position.
                        GameObject terrain = GameObject.Find("null");

                        Vector3 end = TerrainManager.Instance.GetTerrainPos(chioseKey, terrain);

                        // Travel time is 0.05 s per grid: 4 grids give 0.2 s.
                        int index2 = roleBase.GetGridRange(roleBase.terrainKey, chioseKey);
                        float time1 = index2 * 0.05f;

                        float currentTime = roleBase.moveTrue.GetTime();

                        // Called with true before the timing check on every path; the tween branch
                        // repeats it with false before moving.
                        roleBase.RoleChangePos(roleBase.terrainKey, chioseKey, true);
                        // When moveTrue.GetTime() already covers the travel time, say 0.3 s
                        // against 0.2 s, the role is placed on the tile at once with no tween.
                        if (currentTime >= time1)
                        {
                            //直接瞬移
                            TerrainManager.Instance.SetTerrainPos(chioseKey, roleBase.gameObject, TransType.Role);
                            // Arrival releases roleDamage's queue right away, before the skill-end
                            // timer starts.
                            roleBase.roleDamage.DeRoleQueue();
                            // The skill-end wait subtracts the travel time from End in seconds:
                            // End 1000 with 0.2 s of travel leaves 0.8 s.
                            roleBase.gameObject.AddComponent<SetInterval>().StartFun(skill.End / 1000f - time1, () =>
                                                                                                                    {
                                                                                                                        roleBase.skillEnd
                                                                                                                                .DeRoleQueue();
                                                                                                                    });
                            roleBase.currentBattleState = SlgBattleState.SkillPlaying;
                        }
                        else
                        {
                            // Only the remaining travel time is tweened: 0.2 s needed with 0.05 s
                            // elapsed gives a 0.15 s move.
                            float times = time1 - currentTime;
                            roleBase.RoleChangePos(roleBase.terrainKey, chioseKey, false);
                            roleBase.transform.DOMove(end, times).OnComplete(() =>
                                                                             {
                                                                                 // The camera message, the damage-queue release and
                                                                                 // the SkillPlaying state all wait until the tween
                                                                                 // completes.
                                                                                 MsgCenter.Instance
                                                                                         .SendToMsg(new MsgBaseObject(Command
                                                                                                                              .BF_CasterMoveCamera,
                                                                                                                      chioseKey));

                                                                                 roleBase.roleDamage.DeRoleQueue();
                                                                                 roleBase.gameObject.AddComponent<SetInterval>().StartFun(skill.End / 1000f - time1, () =>
                                                                                                                                                                         {
                                                                                                                                                                             roleBase.skillEnd.DeRoleQueue();
                                                                                                                                                                         });
                                                                                 roleBase.currentBattleState = SlgBattleState.SkillPlaying;
                                                                             });
                        }

                        break;
                    //残影
                    case "2":
                        roleBase.currentBattleState = SlgBattleState.SkillCasterMove;
                        GameObject terrain1 = GameObject.Find("null");

                        Vector3 end2 = TerrainManager.Instance.GetTerrainPos(chioseKey, terrain1);

                        int index3 = roleBase.GetGridRange(roleBase.terrainKey, chioseKey);

                        // The per-grid time comes from CoBG in milliseconds: 3 grids at CoBG 100
                        // give 0.3 s.
                        float time2 = index3 * skill.CoBG * 0.001f;

                        float currentTime2 = roleBase.moveTrue.GetTime();

                        roleBase.RoleChangePos(roleBase.terrainKey, chioseKey, true);
                        if (currentTime2 >= time2)
                        {
                            TerrainManager.Instance.SetTerrainPos(chioseKey, roleBase.gameObject, TransType.Role);
                            // Same immediate path as type 1, but with the CoBG-based travel time.
                            roleBase.roleDamage.DeRoleQueue();
                            roleBase.gameObject.AddComponent<SetInterval>().StartFun(skill.End / 1000f - time2, () =>
                                                                                                                    {
                                                                                                                        roleBase.skillEnd
                                                                                                                                .DeRoleQueue();
                                                                                                                    });
                            roleBase.currentBattleState = SlgBattleState.SkillPlaying;
                        }
                        else
                        {
                            // The ghosts and the role move only for the time that moveTrue has not
                            // yet covered.
                            float times1 = time2 - currentTime2;

                            // Ghosts copy the role's skeleton graphic, and also the wings graphic
                            // when the role has wings.
                            var currentObj = roleBase.GetAnimator().GetSkeletonGraphic(roleBase.roleEnum).gameObject;

                            // Four ghosts share the arc and duration but start 0, 0.08, 0.16 and
                            // 0.24 s late, with alpha 0.1, 0.15, 0.2 and 0.25.
                            for (int i = 0; i < 4; i++)
                            {
                                GhostHeight(currentObj, roleBase.transform.position, end2, times1, 100, 0.08f * i,
                                            i * 0.05f + 0.1f);
                            }

                            // Wings get their own four ghosts with the same delays and alphas.
                            if (roleBase.GetAnimator().GetIsWings())
                            {
                                var currentObjWings =
                                        roleBase.GetAnimator().GetWingsGraphic(roleBase.roleEnum).gameObject;

                                for (int i = 0; i < 4; i++)
                                {
                                    GhostHeight(currentObjWings, roleBase.transform.position, end2, times1, 100,
                                                0.08f * i,
                                                i * 0.05f + 0.1f);
                                }
                            }

                            roleBase.RoleChangePos(roleBase.terrainKey, chioseKey, false);
                            // The role follows Bezier.SetSlerp with the same height, duration and
                            // end point as its ghosts, so they share one path.
                            Bezier.SetSlerp(roleBase.gameObject, roleBase.transform.position, end2, 100, times1, true,
                                            () =>
                                            {
                                                MsgCenter.Instance.SendToMsg(new MsgBaseObject(Command.BF_CasterMoveCamera,
                                                                                               chioseKey));

                                                roleBase.roleDamage.DeRoleQueue();
                                                roleBase.gameObject.AddComponent<SetInterval>().StartFun(skill.End / 1000f - time2, () =>
                                                                                                                                        {
                                                                                                                                            roleBase.skillEnd.DeRoleQueue();
                                                                                                                                        });
                                                roleBase.currentBattleState = SlgBattleState.SkillPlaying;
                                            });
                        }

                        break;
                    //残影
                    case "3":
                        // Type 3 has no timing. The start position is captured before
                        // SetTerrainPos snaps the role onto the tile, and the snapped position
                        // becomes the ghosts' target.
                        var currentObj1 = roleBase.GetAnimator().GetSkeletonGraphic(roleBase.roleEnum).gameObject;
                        Vector3 current = roleBase.transform.position;

                        TerrainManager.Instance.SetTerrainPos(chioseKey, roleBase.gameObject, TransType.Role);

                        Vector3 end1 = roleBase.transform.position;


                        // Three ghost starts: the origin and the points 25% and 50% of the way to
                        // the tile.
                        Vector3[] pos = GetStarPos(current, end1);


                        for (int i = 0; i < pos.Length; i++)
                        {
                            // Ghosts starting nearer the tile are more opaque and quicker: alpha
                            // 0.1, 0.15 and 0.2 with durations 0.5, 0.4 and 0.3 s, all ending on
                            // the tile.
                            Ghost(currentObj1, i * 0.05f + 0.1f, pos[i], end1, 0.5f - i * 0.1f);
                        }

                        if (roleBase.GetAnimator().GetIsWings())
                        {
                            var currentObjWings = roleBase.GetAnimator().GetWingsGraphic(roleBase.roleEnum).gameObject;

                            for (int i = 0; i < pos.Length; i++)
                            {
                                Ghost(currentObjWings, i * 0.05f + 0.1f, pos[i], end1, 0.5f - i * 0.1f);
                            }
                        }

                        // Type 3 updates the tile with true only after the ghosts are spawned, and
                        // never sets SkillCasterMove or SkillPlaying.
                        roleBase.RoleChangePos(roleBase.terrainKey, chioseKey, true);
                        roleBase.roleDamage.DeRoleQueue();
                        // With no travel time to subtract, the skill-end wait is the full End in
                        // seconds.
                        roleBase.gameObject.AddComponent<SetInterval>().StartFun(skill.End / 1000f, () =>
                                                                                                     {
                                                                                                         roleBase.skillEnd.DeRoleQueue();
                                                                                                     });
                        Debuger.Log("施法位移");
                        break;
                }
            }
        }
        else
        {
            Debuger.Log("找不到技能id" + roleBase.Skill.chioseSkillId);
        }
    }

    public override void Display(int depth)
    {
    }

    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
    }

    private Vector3[] GetStarPos(Vector3 starPos, Vector3 endPos)
    {
        // Interpolates from start toward end. The two inner points drop z to 0, while the first
        // keeps the start's own z.
        Vector3[] pos = new Vector3[3];
        pos[0] = starPos;
        pos[1] = new Vector3(starPos.x - (starPos.x - endPos.x) * 0.25f, starPos.y - (starPos.y - endPos.y) * 0.25f, 0);
        pos[2] = new Vector3(starPos.x - (starPos.x - endPos.x) * 0.5f, starPos.y - (starPos.y - endPos.y) * 0.5f, 0);
        return pos;
    }

    /// <summary>
    /// Spawns one faded copy of obj behind its siblings at starPos, tweens it to endPos over
    /// endTime, then destroys it; touMing is its alpha.
    /// </summary>
    private void Ghost(GameObject obj, float touMing, Vector3 starPos, Vector3 endPos, float endTime)
    {
        GameObject go = GameObject.Instantiate(obj);
        go.transform.SetParent(obj.transform.parent);
        go.transform.SetSiblingIndex(0);
        go.transform.localScale = Vector3.one;
        go.transform.position = starPos;
        go.GetComponent<SkeletonGraphic>().color = new Color(1, 1, 1, touMing);
        // Each ghost destroys itself when its tween completes, so nothing needs to track it.
        go.transform.DOMove(endPos, endTime).OnComplete(() =>
                                                        {
                                                            GameObject.Destroy(go);
                                                        });
    }

    /// <summary>
    /// Like Ghost, but the copy goes under obj's grandparent, waits deplayTime, then follows a
    /// Bezier arc of the given height before being destroyed.
    /// </summary>
    private void GhostHeight(GameObject obj, Vector3 current, Vector3 target, float endTime, float height,
                             float deplayTime, float touMing)
    {
        GameObject go = GameObject.Instantiate(obj);
        go.transform.SetParent(obj.transform.parent.parent);
        go.transform.SetSiblingIndex(0);
        go.transform.localScale = Vector3.one;
        go.transform.position = current;

        // touMing sets only the alpha and the tint stays white; the copied object must carry a
        // SkeletonGraphic.
        go.GetComponent<SkeletonGraphic>().color = new Color(1, 1, 1, touMing);
        // The copy appears at current with its alpha at once; only its movement waits for
        // deplayTime.
        go.AddComponent<SetInterval>().StartFun(deplayTime,
                                                () =>
                                                {
                                                    Bezier.SetSlerp(go, current, target, height, endTime, true,
                                                                    () =>
                                                                    {
                                                                        GameObject.Destroy(go);
                                                                    });
                                                });
    }

    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {
       
    }
}
