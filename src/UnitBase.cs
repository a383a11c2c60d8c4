/*
 * Gives a battle unit its grid logic: which tiles it can reach, the path it takes, the tiles a
 * skill covers, which way it faces, plus angle bookkeeping, a fog-visibility test and HP text.
 * Tiles are keyed as "a,b" strings; "up" and "down" change the first number and "left" and "right"
 * change the second. Movement uses a breadth-first flood from terrainKey (RoleMoveRangeView).
 * GetMovePath walks that flood's result back from a chosen tile, and RoleMovePath plays the
 * resulting steps one after another through the movePath queue with DOTween moves. Skill areas
 * come from flood variants bounded by a skill's Range, or from fixed rectangle, cross and ray
 * shapes placed around a target tile and turned by GetSkillDirect. terrainKey and currentKey are
 * written together by SetChioseKey. Several methods read the roleBase field directly, so they see
 * it only after the RoleBase property has run once.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// 战斗unit of class.
/// </summary>

public class UnitBase : MonoBehaviour
{
    /// <summary>
    /// moveTrue is the only queue here built with a name argument; every other RoleAction field
    /// uses the parameterless constructor. Of these fields, only movePath is driven in this class.
    /// </summary>
    public RoleAction moveTrue = new RoleAction("moveTrue");
    public RoleAction casterHit = new RoleAction();
    public RoleAction changeKey = new RoleAction();
    public RoleAction casterMove = new RoleAction();
    /// <summary>
    /// Cleared and refilled by RoleMovePath. Each queued step plays the queue again when its tween
    /// completes, so the steps run in sequence rather than all at once.
    /// </summary>
    public RoleAction movePath = new RoleAction();
    public RoleAction attackMoveEnd = new RoleAction();
    public RoleAction skillEnd = new RoleAction();
    public RoleAction expAdd = new RoleAction();
    public RoleAction hpAdd = new RoleAction();
    public RoleAction roleAlive = new RoleAction();
    public RoleAction roleDamage = new RoleAction();
    public RoleAction balance = new RoleAction();
    public RoleAction viewFog = new RoleAction();
    public RoleAction moveLogic = new RoleAction();
    private UnitSkillBase skill;
    private UnitBuffBase buff;
    private RoleBase roleBase;
    public bool isMove = false;
    public bool isTheArticle = true;
    /// <summary>
    /// Serves as a fallback facing: GetMoveDirect returns it when the source and target keys are
    /// equal, and SkillJuXingRangeView uses it when GetSkillDirect returns Null.
    /// </summary>
    public RoleEnum roleEnum;
    /// <summary>
    /// Origin tile for RoleMoveRangeView, for RoleSkillRangeView when no roleKey is given, for the
    /// facing in SkillJuXingRangeView, and for the first entry of GetPathList.
    /// </summary>
    public string terrainKey;
    /// <summary>
    /// The tile whose world position IsRoleSharedWarfog tests against the shared fog ellipses;
    /// SetChioseKey keeps it equal to terrainKey.
    /// </summary>
    public string currentKey;
    public string moveChioseKey;
    public List<string> listKey;
    public Vector3 currentPos;
    public bool isReplace;

    /// <summary>
    /// Both battle-state fields start at MaxValue, and nothing in this class assigns them.
    /// </summary>
    public SlgBattleState currentBattleState = SlgBattleState.MaxValue;

    public SlgBattleState nextBattleState = SlgBattleState.MaxValue;

    public string warFogKey = string.Empty;

    public List<WarFagRange> staticWarFog = new List<WarFagRange>();

    /// <summary>
    /// Created lazily from RoleBase on first access; later calls return that same instance, so it
    /// stays bound to whichever RoleBase was found first.
    /// </summary>
    public UnitSkillBase Skill
    {
        get
        {
            if (skill == null)
            {
                skill = new UnitSkillBase(RoleBase);
            }
            return skill;
        }
    }

    /// <summary>
    /// Built the same way as Skill: one UnitBuffBase made on first access and reused after that.
    /// </summary>
    public UnitBuffBase Buff
    {
        get
        {
            if (buff == null)
            {
                buff = new UnitBuffBase(RoleBase);
            }
            return buff;
        }
    }

    /// <summary>
    /// A found component is cached, but a null result is not, so each access calls GetComponent
    /// again until a RoleBase exists on this object.
    /// </summary>
    public RoleBase RoleBase
    {
        get
        {
            if (roleBase == null)
            {
                roleBase = GetComponent<RoleBase>();
            }
            return roleBase;
        }
    }

    /// <summary>
    /// Units on the player's team always count as seeing through fog. Any other unit counts only if
    /// its tile lies inside at least one shared fog ellipse, so an empty shared list makes it
    /// false.
    /// </summary>
    public bool IsRoleSharedWarfog()
    {
        if (RoleBase.IsMyTeam())
        {
            return true;
        }

        List<WarFagRange> temp = BattleManager.Instance.SharedWarfog();
        // Converts the unit's current tile key to a world position once, then compares it against
        // each fog entry's centre tile.
        Vector3 thisPos = TerrainManager.Instance.GetTerrainPos(currentKey);
        for (int i = 0; i < temp.Count; i++)
        {
            Vector3 temp1 = TerrainManager.Instance.GetTerrainPos(temp[i].key);
            // Each entry's range is turned into an ellipse width and height by BattleManager, so
            // different entries can cover different-sized areas.
            int warfogWidth = BattleManager.Instance.GetRangeWidth(temp[i].range);
            int warfogHeight = BattleManager.Instance.GetRangeHeight(temp[i].range);

            // Returns at the first ellipse that contains the point; the order of the shared list
            // does not change the result, only how soon the loop stops.
            if (AxisConverter.GetPointInEllipse((Vector2)temp1, (Vector2)thisPos, warfogWidth,warfogHeight))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Turns a tile path into chained animated steps. One action is queued per node, and the queue
    /// is started once at the end. Each action faces the next tile, plays the move animation,
    /// tweens over RoleBase.roleMove seconds, and on completion plays the queue again, which runs
    /// the following step. moveEnd is handed to every PlayRoleQueue call.
    /// </summary>
    public virtual void RoleMovePath(List<MoveNode> node, Action moveEnd = null)
    {
        List<MoveNode> roleMove = node;
        // Looked up once per path and reused by every step's GetTerrainPos call, rather than
        // searched for again inside each closure.
        GameObject null1 = GameObject.Find("null");
        // Drops any steps left from an earlier path, so they cannot run before or after the new
        // ones.
        movePath.Clear();
        for (int i = 0; i < roleMove.Count; i++)
        {
            // Copied into a loop-local variable so each closure captures its own key instead of
            // the shared loop index.
            string moveKey = roleMove[i].key;
            movePath.AddRoleQueue(() =>
            {
                Vector3 terrainPos = TerrainManager.Instance.GetTerrainPos(moveKey, null1);
                // Reads RoleBase.currentKey when the step runs, which the previous step has
                // already set to its own key, so each step faces from the prior tile to the next.
                // For example, "3,3" to "3,4" gives Right.
                RoleEnum roleEnum = GetMoveDirect(RoleBase.currentKey, moveKey);
                RoleBase.SetRoleEnum(roleEnum);
                RoleBase.GetAnimator().RolePlayAnimator(RoleAnimation.Move, 0, roleEnum);
                transform.DOMove(terrainPos, RoleBase.roleMove).OnComplete(PlayNextMoveKey);

                void PlayNextMoveKey()
                {
                    movePath.PlayRoleQueue(moveEnd);
                }

                // Set right after the tween starts, not on completion, so the key already names
                // the destination while the unit is still moving.
                RoleBase.currentKey = moveKey;
            });

        }
        movePath.PlayRoleQueue(moveEnd);
    }

    /// <summary>
    /// Moves occupancy in TerrainManager from terrainKey to chioseKey, then writes both local keys
    /// and refreshes the colour. When isUpdateMove is true it broadcasts the move. It reads the
    /// roleBase field, not the property.
    /// </summary>
    public void RoleChangePos(string terrainKey, string chioseKey, bool isUpdateMove = true)
    {
        TerrainManager.Instance.MoveChangeKey(terrainKey, chioseKey);
        SetChioseKey(chioseKey);
        roleBase.GetAnimator().SetRoleColor();
        if (isUpdateMove)
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgTypeEnum.DUPHT_ROLE_OBJECT_MOVE, chioseKey));
        }
        //换完位需要重算战争迷雾
        if (roleBase.IsMyself())
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgTypeEnum.DUPHT_BATTLE_CHANGE_POS, chioseKey));
        }
    }

    /// <summary>
    /// Angels the range.
    /// </summary>
    public virtual bool IsAngelRange(List<int[]> angel, int newAngel)
    {
        // Intervals are inclusive at both ends as [start, end] in degrees. For example, with
        // {[-30,10],[90,120]}, 10 gives true and 11 gives false; an empty list gives false.
        for (int i = 0; i < angel.Count; i++)
        {
            if (newAngel >= angel[i][0] && newAngel <= angel[i][1])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Angels the range.
    /// </summary>
    public virtual void UpdateAngelRange(List<int[]> angel, float minAngel, float maxAngel)
    {
        // Folds the arc minAngel..maxAngel into a list of [start,end] degree intervals on
        // -180..180, editing the arrays in place. isAdd counts how many intervals were stretched;
        // if none were, the arc is appended as new. An arc that touches two intervals stretches
        // each of them but does not join them into one.
        int isAdd = 0;
        int oAngel = 0;
        int oAngel2 = 0;
        for (int i = 0; i < angel.Count; i++)
        {
            // A span of 180 or more is handled as the wrap-around side: the covered part runs from
            // -180 up to minAngel and from maxAngel up to 180.
            if (maxAngel - minAngel >= 180)
            {
                oAngel = -180;
                oAngel2 = (int)minAngel;
                if (oAngel >= angel[i][0] && oAngel2 == oAngel)
                {
                    angel[i][1] = oAngel2;
                    isAdd++;
                }
                oAngel = (int)maxAngel;
                oAngel2 = 180;
                // An interval that already ends at 180 and starts above maxAngel has its start
                // lowered to maxAngel. For example, [150,180] with maxAngel 120 becomes [120,180].
                if (oAngel < angel[i][0] && angel[i][1] == oAngel2)
                {
                    angel[i][0] = (int)maxAngel;
                    isAdd++;
                }
            }
            else
            {
                // The arc starts inside the interval and runs past its end, so the end moves out.
                // For example, [0,30] with arc 20..50 becomes [0,50].
                if (minAngel >= angel[i][0] && minAngel <= angel[i][1] && maxAngel > angel[i][1])
                {
                    angel[i][1] = (int)maxAngel;
                    isAdd++;
                }
                // The arc ends inside the interval and starts before it, so the start moves down.
                // For example, [40,90] with arc 20..50 becomes [20,90]. An arc lying wholly inside
                // an interval, or wholly covering one, meets neither test.
                if (maxAngel >= angel[i][0] && maxAngel <= angel[i][1] && minAngel < angel[i][0])
                {
                    angel[i][0] = (int)minAngel;
                    isAdd++;
                }
            }
        }
        if (isAdd == 0)
        {
            // The two-piece split is used only when the arc also spans 0. A wide arc that does not
            // span 0 is appended as one [min,max]. The int casts truncate toward zero, so -100.7
            // is stored as -100.
            if (minAngel <= 0 && maxAngel >= 0 && maxAngel - minAngel >= 180)
            {
                angel.Add(new int[] { -180, (int)minAngel });
                angel.Add(new int[] { (int)maxAngel, 180 });
            }
            else
            {
                angel.Add(new int[] { (int)minAngel, (int)maxAngel });
            }
        }
    }

    /// <summary>
    /// Roles the move range view.
    /// </summary>
    /// <returns>The move range view.</returns>
    public virtual List<MoveNode> RoleMoveRangeView(Dictionary<string, TerrainValue> terrain)
    {
        // Breadth-first flood from terrainKey, limited to RoleBase.MoveRange steps. temp is the
        // FIFO frontier, with index 0 processed then removed, and total gathers every tile reached
        // together with its step count in gridNum. Tiles are visited in gridNum order, so the
        // first visit to a tile is by a shortest route, and IsAddMoveNode keeps it from being
        // added again.
        string thisKey = terrainKey;
        List<MoveNode> total = new List<MoveNode>();
        List<MoveNode> temp = new List<MoveNode>();
        // A MoveRange of zero or less returns only the starting tile, at distance 0.
        if (RoleBase.MoveRange <= 0)
        {
            total.Add(new MoveNode(thisKey, 0));
            return total;
        }
        temp.Add(new MoveNode(thisKey, 0));
        while (temp.Count > 0)
        {
            // Frontier nodes already at MoveRange are dropped without expanding, so no tile gets a
            // gridNum above MoveRange. With MoveRange 2, tiles at step 2 are listed but never
            // spread further.
            if (temp[0].gridNum == RoleBase.MoveRange)
            {
                temp.RemoveAt(0);
            }
            else
            {
                // Recomputed for every frontier tile, because which side-steps are blocked depends
                // on which enemies sit next to that particular tile.
                List<string> enemyKey = GetEnemyRoundKey(temp[0].key, BattleManager.Instance.roleBaseMr);
                string[] keyArray = temp[0].key.Split(',');
                // The four flags mark which sides of a node are done. A child is created with the
                // flag pointing back at its parent already set, so it never re-checks the tile it
                // came from. "Left" lowers the second number here.
                if (!temp[0].isLeft)
                {
                    string tempKey = keyArray[0] + "," + (int.Parse(keyArray[1]) - 1);
                    if (terrain.ContainsKey(tempKey))
                    {
                        // A step into a tile on the enemy-side list is refused unless expanding
                        // from the start (gridNum 0). So a unit can always leave its first tile
                        // but cannot slide sideways past an enemy later. For example, from "5,5"
                        // with an enemy at "4,5", "5,4" and "5,6" are blocked once "5,5" is no
                        // longer the start.
                        if (!IsEnemyRound(tempKey, enemyKey) || temp[0].gridNum == 0)
                        {
                            // Tiles that are not walkable, not on the map, or blocked are marked
                            // done and never enter the frontier.
                            if (terrain[tempKey].IsMove)
                            {
                                temp[0].isLeft = true;
                                // Tiles already gathered, and the opposing team's spawn tiles
                                // (IsCSD), are not added.
                                if (
                                    IsAddMoveNode(tempKey, total)
                                    && !IsCSD(tempKey)
                                )
                                {
                                    temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                                    temp[temp.Count - 1].isRight = true;
                                    // The same MoveNode object sits in both the frontier and
                                    // total, so flags set later on the frontier copy also show up
                                    // in the returned list.
                                    total.Add(temp[temp.Count - 1]);
                                }
                            }
                            else
                            {
                                temp[0].isLeft = true;
                            }
                        }
                        else
                        {
                            temp[0].isLeft = true;
                        }
                    }
                    else
                    {
                        temp[0].isLeft = true;
                    }
                }

                // Upward neighbour: the first number minus one. It follows the same tests as the
                // left side, and the new child gets its down flag set.
                if (!temp[0].isUp)
                {
                    string tempKey = (int.Parse(keyArray[0]) - 1) + "," + keyArray[1];
                    if (terrain.ContainsKey(tempKey))
                    {
                        if (!IsEnemyRound(tempKey, enemyKey) || temp[0].gridNum == 0)
                        {
                            if (terrain[tempKey].IsMove)
                            {
                                temp[0].isUp = true;
                                if (
                                    IsAddMoveNode(tempKey, total)
                                    && !IsCSD(tempKey)
                                )
                                {
                                    temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                                    temp[temp.Count - 1].isDown = true;
                                    total.Add(temp[temp.Count - 1]);
                                }
                            }
                            else
                            {
                                temp[0].isUp = true;
                            }
                        }
                        else
                        {
                            temp[0].isUp = true;
                        }
                    }
                    else
                    {
                        temp[0].isUp = true;
                    }
                }

                // Rightward neighbour: the second number plus one. The child gets its left flag
                // set.
                if (!temp[0].isRight)
                {
                    string tempKey = keyArray[0] + "," + (int.Parse(keyArray[1]) + 1);
                    if (terrain.ContainsKey(tempKey))
                    {
                        if (!IsEnemyRound(tempKey, enemyKey) || temp[0].gridNum == 0)
                        {
                            if (terrain[tempKey].IsMove)
                            {
                                temp[0].isRight = true;
                                if (
                                    IsAddMoveNode(tempKey, total)
                                    && !IsCSD(tempKey)
                                )
                                {
                                    temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                                    temp[temp.Count - 1].isLeft = true;
                                    total.Add(temp[temp.Count - 1]);
                                }
                            }
                            else
                            {
                                temp[0].isRight = true;
                            }
                        }
                        else
                        {
                            temp[0].isRight = true;
                        }
                    }
                    else
                    {
                        temp[0].isRight = true;
                    }
                }

                // Downward neighbour: the first number plus one. The child gets its up flag set.
                if (!temp[0].isDown)
                {
                    string tempKey = (int.Parse(keyArray[0]) + 1) + "," + keyArray[1];
                    if (terrain.ContainsKey(tempKey))
                    {
                        if (!IsEnemyRound(tempKey, enemyKey) || temp[0].gridNum == 0)
                        {
                            if (terrain[tempKey].IsMove)
                            {
                                temp[0].isDown = true;
                                if (
                                    IsAddMoveNode(tempKey, total)
                                    && !IsCSD(tempKey)
                                )
                                {
                                    temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                                    temp[temp.Count - 1].isUp = true;
                                    total.Add(temp[temp.Count - 1]);
                                }
                            }
                            else
                            {
                                temp[0].isDown = true;
                            }
                        }
                        else
                        {
                            temp[0].isDown = true;
                        }
                    }
                    else
                    {
                        temp[0].isDown = true;
                    }
                }
                temp.RemoveAt(0);
            }
        }
        // The start is appended last with distance 0, so every returned list ends with the unit's
        // own tile even if no neighbour could be entered.
        total.Add(new MoveNode(thisKey, 0));
        total[total.Count - 1].gridNum = 0;
        return total;
    }

    /// <summary>
    /// Runs the same flood as RoleMoveRangeView, but with a caller-supplied range and start tile,
    /// so reach can be measured from tiles other than terrainKey. The parameter currentKey hides
    /// the field of that name inside this method. Enemy side-blocking, walkability and spawn
    /// exclusion all apply unchanged.
    /// </summary>
    public List<MoveNode> RoleMoveTargetPath(Dictionary<string, TerrainValue> terrain, int range, string currentKey)
    {
        List<MoveNode> total = new List<MoveNode>();
        List<MoveNode> temp = new List<MoveNode>();
        if (range <= 0)
        {
            total.Add(new MoveNode(currentKey, 0));
            return total;
        }
        temp.Add(new MoveNode(currentKey, 0));
        while (temp.Count > 0)
        {
            // Nodes at the requested range are dropped unexpanded. A range of 3 lists tiles up to
            // three steps away.
            if (temp[0].gridNum == range)
            {
                temp.RemoveAt(0);
            }
            else
            {
                List<string> enemyKey = GetEnemyRoundKey(temp[0].key, BattleManager.Instance.roleBaseMr);
                string[] keyArray = temp[0].key.Split(',');
                if (!temp[0].isLeft)
                {
                    string tempKey = keyArray[0] + "," + (int.Parse(keyArray[1]) - 1);
                    if (terrain.ContainsKey(tempKey))
                    {
                        // As in the move view, enemy-side tiles can be entered only when stepping
                        // out of the start tile.
                        if (!IsEnemyRound(tempKey, enemyKey) || temp[0].gridNum == 0)
                        {
                            if (terrain[tempKey].IsMove)
                            {
                                temp[0].isLeft = true;
                                if (
                                    IsAddMoveNode(tempKey, total)
                                    && !IsCSD(tempKey)
                                )
                                {
                                    temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                                    temp[temp.Count - 1].isRight = true;
                                    total.Add(temp[temp.Count - 1]);
                                }
                            }
                            else
                            {
                                temp[0].isLeft = true;
                            }
                        }
                        else
                        {
                            temp[0].isLeft = true;
                        }
                    }
                    else
                    {
                        temp[0].isLeft = true;
                    }
                }

                if (!temp[0].isUp)
                {
                    string tempKey = (int.Parse(keyArray[0]) - 1) + "," + keyArray[1];
                    if (terrain.ContainsKey(tempKey))
                    {
                        if (!IsEnemyRound(tempKey, enemyKey) || temp[0].gridNum == 0)
                        {
                            if (terrain[tempKey].IsMove)
                            {
                                temp[0].isUp = true;
                                if (
                                    IsAddMoveNode(tempKey, total)
                                    && !IsCSD(tempKey)
                                )
                                {
                                    temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                                    temp[temp.Count - 1].isDown = true;
                                    total.Add(temp[temp.Count - 1]);
                                }
                            }
                            else
                            {
                                temp[0].isUp = true;
                            }
                        }
                        else
                        {
                            temp[0].isUp = true;
                        }
                    }
                    else
                    {
                        temp[0].isUp = true;
                    }
                }

                if (!temp[0].isRight)
                {
                    string tempKey = keyArray[0] + "," + (int.Parse(keyArray[1]) + 1);
                    if (terrain.ContainsKey(tempKey))
                    {
                        if (!IsEnemyRound(tempKey, enemyKey) || temp[0].gridNum == 0)
                        {
                            if (terrain[tempKey].IsMove)
                            {
                                temp[0].isRight = true;
                                if (
                                    IsAddMoveNode(tempKey, total)
                                    && !IsCSD(tempKey)
                                )
                                {
                                    temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                                    temp[temp.Count - 1].isLeft = true;
                                    total.Add(temp[temp.Count - 1]);
                                }
                            }
                            else
                            {
                                temp[0].isRight = true;
                            }
                        }
                        else
                        {
                            temp[0].isRight = true;
                        }
                    }
                    else
                    {
                        temp[0].isRight = true;
                    }
                }

                if (!temp[0].isDown)
                {
                    string tempKey = (int.Parse(keyArray[0]) + 1) + "," + keyArray[1];
                    if (terrain.ContainsKey(tempKey))
                    {
                        if (!IsEnemyRound(tempKey, enemyKey) || temp[0].gridNum == 0)
                        {
                            if (terrain[tempKey].IsMove)
                            {
                                temp[0].isDown = true;
                                if (
                                    IsAddMoveNode(tempKey, total)
                                    && !IsCSD(tempKey)
                                )
                                {
                                    temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                                    temp[temp.Count - 1].isUp = true;
                                    total.Add(temp[temp.Count - 1]);
                                }
                            }
                            else
                            {
                                temp[0].isDown = true;
                            }
                        }
                        else
                        {
                            temp[0].isDown = true;
                        }
                    }
                    else
                    {
                        temp[0].isDown = true;
                    }
                }
                temp.RemoveAt(0);
            }
        }
        // The start tile closes the list at distance 0, matching RoleMoveRangeView's layout.
        total.Add(new MoveNode(currentKey, 0));
        total[total.Count - 1].gridNum = 0;
        return total;
    }

    /// <summary>
    /// Roles the skill range view.
    /// </summary>
    public virtual List<MoveNode> RoleSkillRangeView(SlgSkillSheet skill, Dictionary<string, TerrainValue> terrain, string roleKey = "")
    {
        // A Range with one value is the maximum distance. A Range with two values means keep
        // distances above Range[0] and up to Range[1]. This flood ignores walkability and enemies;
        // only being on the map and the obstacle test matter.
        int[] range = skill.Range;
        string thisKey = terrainKey;
        // A non-empty roleKey replaces terrainKey as the origin, letting the range be measured
        // from another tile.
        if (roleKey != string.Empty)
        {
            thisKey = roleKey;
        }
        List<MoveNode> total = new List<MoveNode>();
        List<MoveNode> temp = new List<MoveNode>();
        // A single zero or negative range returns just the origin tile.
        if (range.Length == 1 && range[0] <= 0)
        {
            total.Add(new MoveNode(thisKey, 0));
            return total;
        }

        temp.Add(new MoveNode(thisKey, 0));
        while (temp.Count > 0)
        {
            // The stop distance is Range[0] for one value and Range[1] for two; the lower bound is
            // applied only after the flood.
            if (range.Length == 1)
            {
                if (temp[0].gridNum == range[0])
                {
                    temp.RemoveAt(0);
                    continue;
                }
            }
            else if (range.Length == 2)
            {
                if (temp[0].gridNum == range[1])
                {
                    temp.RemoveAt(0);
                    continue;
                }
            }
            string[] keyArray = temp[0].key.Split(',');
            if (!temp[0].isLeft)
            {
                string tempKey = keyArray[0] + "," + (int.Parse(keyArray[1]) - 1);
                if (terrain.ContainsKey(tempKey))
                {
                    temp[0].isLeft = true;
                    // Tiles that fail IsChioseObstacle still join the frontier, so the area
                    // spreads through them, but they are left out of total and so are never
                    // selectable.
                    if (IsAddMoveNode(tempKey, total))
                    {
                        //膨胀中间障碍点
                        if (IsChioseObstacle(terrain, skill, tempKey))
                        {
                            temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                            temp[temp.Count - 1].isRight = true;
                            total.Add(temp[temp.Count - 1]);
                        }
                        else
                        {
                            temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                            temp[temp.Count - 1].isRight = true;
                        }
                    }
                }
                else
                {
                    temp[0].isLeft = true;
                }
            }

            if (!temp[0].isUp)
            {
                string tempKey = (int.Parse(keyArray[0]) - 1) + "," + keyArray[1];
                if (terrain.ContainsKey(tempKey))
                {
                    temp[0].isUp = true;
                    if (IsAddMoveNode(tempKey, total))
                    {
                        if (IsChioseObstacle(terrain, skill, tempKey))
                        {
                            temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                            temp[temp.Count - 1].isDown = true;
                            total.Add(temp[temp.Count - 1]);
                        }
                        else
                        {
                            temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                            temp[temp.Count - 1].isDown = true;
                        }
                    }
                }
                else
                {
                    temp[0].isUp = true;
                }
            }

            if (!temp[0].isRight)
            {
                string tempKey = keyArray[0] + "," + (int.Parse(keyArray[1]) + 1);
                if (terrain.ContainsKey(tempKey))
                {
                    temp[0].isRight = true;
                    if (IsAddMoveNode(tempKey, total))
                    {
                        if (IsChioseObstacle(terrain, skill, tempKey))
                        {
                            temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                            temp[temp.Count - 1].isLeft = true;
                            total.Add(temp[temp.Count - 1]);
                        }
                        else
                        {
                            temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                            temp[temp.Count - 1].isLeft = true;
                        }
                    }
                }
                else
                {
                    temp[0].isRight = true;
                }
            }

            if (!temp[0].isDown)
            {
                string tempKey = (int.Parse(keyArray[0]) + 1) + "," + keyArray[1];
                if (terrain.ContainsKey(tempKey))
                {
                    temp[0].isDown = true;
                    if (IsAddMoveNode(tempKey, total))
                    {
                        if (IsChioseObstacle(terrain, skill, tempKey))
                        {
                            temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                            temp[temp.Count - 1].isUp = true;
                            total.Add(temp[temp.Count - 1]);
                        }
                        else
                        {
                            temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                            temp[temp.Count - 1].isUp = true;
                        }
                    }
                }
                else
                {
                    temp[0].isDown = true;
                }
            }
            temp.RemoveAt(0);
        }
        // The origin is appended at distance 0. With two range values it is then dropped by the
        // filter below unless Range[0] is negative.
        total.Add(new MoveNode(thisKey, 0));
        total[total.Count - 1].gridNum = 0;

        // For example, Range {1,3} floods to distance 3 and keeps gridNum 2 and 3; Range {0,2}
        // keeps 1 and 2.
        if (range.Length == 2)
        {
            List<MoveNode> result = new List<MoveNode>();
            for (int i = 0; i < total.Count; i++)
            {
                if (total[i].gridNum > range[0])
                {
                    result.Add(total[i]);
                }
            }
            return result;
        }
        else
        {
            return total;
        }
    }

    /// <summary>
    /// Roles the skill range view.
    /// </summary>
    public virtual List<MoveNode> RoleSkillRangeView(int[] range, Dictionary<string, TerrainValue> terrain, string roleKey = "")
    {
        // Same flood as the skill overload, but with no obstacle test: every map tile within range
        // is kept, as long as it is in the terrain dictionary.
        string thisKey = terrainKey;
        if (roleKey != string.Empty)
        {
            thisKey = roleKey;
        }
        List<MoveNode> total = new List<MoveNode>();
        List<MoveNode> temp = new List<MoveNode>();
        if (range.Length == 1 && range[0] <= 0)
        {
            total.Add(new MoveNode(thisKey, 0));
            return total;
        }

        temp.Add(new MoveNode(thisKey, 0));
        while (temp.Count > 0)
        {
            if (range.Length == 1)
            {
                if (temp[0].gridNum == range[0])
                {
                    temp.RemoveAt(0);
                    continue;
                }
            }
            else if (range.Length == 2)
            {
                if (temp[0].gridNum == range[1])
                {
                    temp.RemoveAt(0);
                    continue;
                }
            }
            string[] keyArray = temp[0].key.Split(',');
            if (!temp[0].isLeft)
            {
                string tempKey = keyArray[0] + "," + (int.Parse(keyArray[1]) - 1);
                if (terrain.ContainsKey(tempKey))
                {
                    temp[0].isLeft = true;
                    if (IsAddMoveNode(tempKey, total))
                    {
                        temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                        temp[temp.Count - 1].isRight = true;
                        total.Add(temp[temp.Count - 1]);
                    }
                }
                else
                {
                    temp[0].isLeft = true;
                }
            }

            if (!temp[0].isUp)
            {
                string tempKey = (int.Parse(keyArray[0]) - 1) + "," + keyArray[1];
                if (terrain.ContainsKey(tempKey))
                {
                    temp[0].isUp = true;
                    if (IsAddMoveNode(tempKey, total))
                    {
                        temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                        temp[temp.Count - 1].isDown = true;
                        total.Add(temp[temp.Count - 1]);
                    }
                }
                else
                {
                    temp[0].isUp = true;
                }
            }

            if (!temp[0].isRight)
            {
                string tempKey = keyArray[0] + "," + (int.Parse(keyArray[1]) + 1);
                if (terrain.ContainsKey(tempKey))
                {
                    temp[0].isRight = true;
                    if (IsAddMoveNode(tempKey, total))
                    {
                        temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                        temp[temp.Count - 1].isLeft = true;
                        total.Add(temp[temp.Count - 1]);
                    }
                }
                else
                {
                    temp[0].isRight = true;
                }
            }

            if (!temp[0].isDown)
            {
                string tempKey = (int.Parse(keyArray[0]) + 1) + "," + keyArray[1];
                if (terrain.ContainsKey(tempKey))
                {
                    temp[0].isDown = true;
                    if (IsAddMoveNode(tempKey, total))
                    {
                        temp.Add(new MoveNode(tempKey, temp[0].gridNum + 1));
                        temp[temp.Count - 1].isUp = true;
                        total.Add(temp[temp.Count - 1]);
                    }
                }
                else
                {
                    temp[0].isDown = true;
                }
            }
            temp.RemoveAt(0);
        }
        // The origin closes the list at distance 0 before the optional lower-bound filter.
        total.Add(new MoveNode(thisKey, 0));
        total[total.Count - 1].gridNum = 0;

        // Keeps only tiles farther than range[0], so a two-value range yields a ring rather than a
        // filled area.
        if (range.Length == 2)
        {
            List<MoveNode> result = new List<MoveNode>();
            for (int i = 0; i < total.Count; i++)
            {
                if (total[i].gridNum > range[0])
                {
                    result.Add(total[i]);
                }
            }
            return result;
        }
        else
        {
            return total;
        }
    }

    public virtual List<MoveNode> SkillJuXingRangeView(int rangeX, int rangeY, string chioseKey,string RangeType,int rangeType)
    {
        // The facing comes from the caster's tile toward the target, so the same size values can
        // rotate the shape.
        RoleEnum skillRoleEnum = GetSkillDirect(terrainKey, chioseKey);
        // GetSkillDirect returns Null only when the target is the caster's own tile, and then the
        // unit's stored facing is used.
        if (skillRoleEnum == RoleEnum.Null)
        {
            skillRoleEnum = roleEnum;
        }
        List<MoveNode> result = new List<MoveNode>();
        string[] chioseArray = chioseKey.Split(',');
        int chioseX = int.Parse(chioseArray[0]);
        int chioseY = int.Parse(chioseArray[1]);
        int height = 0, width=0;
        // RangeType "0" and "1" honour rangeType (FromCen); any other string gives a centred
        // rectangle in the default branch.
        switch (RangeType)
        { 
            case "0":
            case "1":
                if (skillRoleEnum == RoleEnum.Left)
                {
                    // rangeY is the depth along the facing axis and rangeX the breadth across it.
                    // For example, Left, rangeType 0, rangeX 3, rangeY 5 and target "4,6" give i
                    // 3..5 and j 4..8, which is 15 tiles.
                    if(rangeType == 0)
                    {
                        height = (rangeY - 1) / 2;
                        // Halving with integer division means even sizes shrink by one: rangeX 4
                        // gives width 1, so 3 tiles across.
                        width = (rangeX - 1) / 2;
                        for (int i = chioseX - width; i <= chioseX + width; i++)
                        {
                            // rangeType is 0 in this branch, so the added offset shifts nothing.
                            for (int j = chioseY - height + rangeType; j <= chioseY + height + rangeType; j++)
                            {
                                string newKey = i + "," + j;
                                result.Add(new MoveNode(newKey, 0));
                            }
                        }
                    }
                    else if(rangeType == -1)
                    {
                        // A rangeType of -1 stretches rangeY tiles from the target away from the
                        // caster; for Left, that is toward lower second numbers. rangeY 3 at "4,6"
                        // covers j 4..6.
                        height = rangeY - 1;
                        width = (rangeX - 1) / 2;
                        for (int i = chioseX - width; i <= chioseX + width; i++)
                        {
                            for (int j = chioseY - height; j <= chioseY + 0; j++)
                            {
                                string newKey = i + "," + j;
                                result.Add(new MoveNode(newKey, 0));
                            }
                        }
                    }
                    else if (rangeType == 1)
                    {
                        // A rangeType of 1 stretches the same depth back toward the caster
                        // instead.
                        height = rangeY - 1;
                        width = (rangeX - 1) / 2;
                        for (int i = chioseX - width; i <= chioseX + width; i++)
                        {
                            for (int j = chioseY - 0; j <= chioseY + height; j++)
                            {
                                string newKey = i + "," + j;
                                result.Add(new MoveNode(newKey, 0));
                            }
                        }
                    }
                }
                if (skillRoleEnum == RoleEnum.Right)
                {
                    if(rangeType == 0)
                    {
                        height = (rangeY - 1) / 2;
                        width = (rangeX - 1) / 2;
                        for (int i = chioseX - width; i <= chioseX + width; i++)
                        {
                            for (int j = chioseY - height - rangeType; j <= chioseY + height - rangeType; j++)
                            {
                                string newKey = i + "," + j;
                                result.Add(new MoveNode(newKey, 0));
                            }
                        }
                    }
                    else if (rangeType == -1)
                    {
                        // Mirrors Left: -1 runs toward higher second numbers, which is away from a
                        // caster lying to the left of the target.
                        height = rangeY - 1;
                        width = (rangeX - 1) / 2;
                        for (int i = chioseX - width; i <= chioseX + width; i++)
                        {
                            for (int j = chioseY - 0; j <= chioseY + height; j++)
                            {
                                string newKey = i + "," + j;
                                result.Add(new MoveNode(newKey, 0));
                            }
                        }
                    }
                    else if (rangeType == 1)
                    {
                        height = rangeY - 1;
                        width = (rangeX - 1) / 2;
                        for (int i = chioseX - width; i <= chioseX + width; i++)
                        {
                            for (int j = chioseY - height; j <= chioseY + 0; j++)
                            {
                                string newKey = i + "," + j;
                                result.Add(new MoveNode(newKey, 0));
                            }
                        }
                    }
                }
                if (skillRoleEnum == RoleEnum.Up)
                {
                    if(rangeType == 0)
                    {
                        // For Up and Down the facing axis is the first number, so the depth
                        // (height) applies to i and the breadth to j.
                        width = (rangeX - 1) / 2;
                        height = (rangeY - 1) / 2;
                        for (int i = chioseX - height; i <= chioseX + height; i++)
                        {
                            for (int j = chioseY - width; j <= chioseY + width; j++)
                            {
                                string newKey = i + "," + j;
                                result.Add(new MoveNode(newKey, 0));
                            }
                        }
                    }
                    else if(rangeType == -1)
                    {
                        // Up means the target has a lower first number than the caster, so -1
                        // extends from chioseX - height to chioseX, farther from the caster.
                        width = (rangeX - 1) / 2;
                        height = rangeY - 1;
                        for (int i = chioseX - height ; i <= chioseX + 0; i++)
                        {
                            for (int j = chioseY - width; j <= chioseY + width; j++)
                            {
                                string newKey = i + "," + j;
                                result.Add(new MoveNode(newKey, 0));
                            }
                        }
                    }
                    else if (rangeType == 1)
                    {
                        width = (rangeX - 1) / 2;
                        height = rangeY - 1;
                        // A rangeType of 1 for Up extends toward higher first numbers, back toward
                        // the caster.
                        for (int i = chioseX + 0; i <= chioseX + height; i++)
                        {
                            for (int j = chioseY - width; j <= chioseY + width; j++)
                            {
                                string newKey = i + "," + j;
                                result.Add(new MoveNode(newKey, 0));
                            }
                        }
                    }
                }
                if (skillRoleEnum == RoleEnum.Down)
                {
                    if(rangeType == 0)
                    {
                        width = (rangeX - 1) / 2;
                        height = (rangeY - 1) / 2;
                        for (int i = chioseX - height; i <= chioseX + height; i++)
                        {
                            for (int j = chioseY - width; j <= chioseY + width; j++)
                            {
                                string newKey = i + "," + j;
                                result.Add(new MoveNode(newKey, 0));
                            }
                        }
                    }
                    // These Down tests are separate ifs rather than else-if chains; only one can
                    // match because rangeType holds one value.
                    if(rangeType == -1)
                    {
                        width = (rangeX - 1) / 2;
                        height = rangeY - 1;
                        // Down means the target lies at a higher first number, so -1 extends
                        // toward higher first numbers, away from the caster.
                        for (int i = chioseX + 0; i <= chioseX + height; i++)
                        {
                            for (int j = chioseY - width; j <= chioseY + width; j++)
                            {
                                string newKey = i + "," + j;
                                result.Add(new MoveNode(newKey, 0));
                            }
                        }
                    }
                    if (rangeType == 1)
                    {
                        width = (rangeX - 1) / 2;
                        height = rangeY - 1;
                        for (int i = chioseX - height; i <= chioseX + 0; i++)
                        {
                            for (int j = chioseY - width; j <= chioseY + width; j++)
                            {
                                string newKey = i + "," + j;
                                result.Add(new MoveNode(newKey, 0));
                            }
                        }
                    }
                }
                break;

            default:
                // A centred rectangle whose axes swap with the facing: for Left and Right, rangeX
                // spans the first number; for Up and Down, rangeY does. No tile is checked against
                // the map, so keys off the board can appear.
                if (skillRoleEnum == RoleEnum.Left || skillRoleEnum == RoleEnum.Right)
                {
                    height = (rangeY - 1) / 2;
                    width = (rangeX - 1) / 2;
                }
                else
                {
                    height = (rangeX - 1) / 2;
                    width = (rangeY - 1) / 2;
                }
                for (int i = chioseX - width; i <= chioseX + width; i++)
                {
                    for (int j = chioseY - height; j <= chioseY + height; j++)
                    {
                        string newKey = i + "," + j;
                        result.Add(new MoveNode(newKey, 0));
                    }
                }
                break;
        }
        return result;
    }

    /// <summary>
    /// Builds a plus shape centred on the target: a line of 2*rangeY+1 tiles along the second
    /// number and 2*rangeX+1 tiles along the first. For example, rangeX 1 and rangeY 2 at "3,3"
    /// give "3,1".."3,5" plus "2,3" and "4,3".
    /// </summary>
    public virtual List<MoveNode> SkillShiZiRangeView(int rangeX, int rangeY, string chioseKey)
    {
        List<MoveNode> result = new List<MoveNode>();
        string[] chioseArray = chioseKey.Split(',');
        int chioseX = int.Parse(chioseArray[0]);
        int chioseY = int.Parse(chioseArray[1]);
        int Width = rangeX;
        int Height = rangeY;
        for (int j = chioseY - Height; j <= chioseY + Height; j++)
        {
            string newKey = chioseX + "," + j;
            MoveNode node = new MoveNode(newKey, 0);
            // The duplicate check relies on MoveNode's equality; the centre tile is produced by
            // both loops.
            if (!result.Contains(node))
            {
                result.Add(node);
            }
        }

        for (int i = chioseX - Width; i <= chioseX + Width; i++)
        {
            string newKey = i + "," + chioseY;
            MoveNode node = new MoveNode(newKey, 0);
            if (!result.Contains(node))
            {
                result.Add(node);
            }
        }

        return result;
    }

    /// <summary>
    /// Casts four straight rays from the target tile, leaving out the target itself. Each tile is
    /// kept only if it is on the map and passes IsChioseObstacle.
    /// </summary>
    public virtual List<MoveNode> SkillRaysRangeView(SlgSkillSheet skill, string chioseKey,Dictionary<string, TerrainValue> terrain)
    {
        int[] range = skill.Range;
        List<MoveNode> result = new List<MoveNode>();
        string[] chioseArray = chioseKey.Split(',');
        int chioseX = int.Parse(chioseArray[0]);
        int chioseY = int.Parse(chioseArray[1]);
        
        // With one value, each ray runs Range[0] tiles in every direction.
        if (range.Length == 1)
        {
            int Width = range[0];
            int Height = range[0];

            for (int j = chioseY - Height; j <= chioseY + Height; j++)
            {
                string newKey = chioseX + "," + j;
                MoveNode node = new MoveNode(newKey, 0);
                // Each tile is tested on its own, so a rejected tile does not cut off the tiles
                // beyond it on the same ray.
                if (!result.Contains(node) && newKey != chioseKey && IsChioseObstacle(terrain, skill, newKey))
                {
                    result.Add(node);
                }
            }

            for (int i = chioseX - Width; i <= chioseX + Width; i++)
            {
                string newKey = i + "," + chioseY;
                MoveNode node = new MoveNode(newKey, 0);
                if (!result.Contains(node) && newKey != chioseKey && IsChioseObstacle(terrain, skill, newKey))
                {
                    result.Add(node);
                }
            }
        }
        else if (range.Length == 2)
        {
            // With two values, only offsets above Range[0] and up to Range[1] are covered. For
            // example, {1,3} at "5,5" gives second numbers 2 and 3 on this side.
            for (int j = chioseY - range[1]; j < chioseY - range[0]; j++)
            {
                string newKey = chioseX + "," + j;
                MoveNode node = new MoveNode(newKey, 0);
                if (!result.Contains(node) && newKey != chioseKey && IsChioseObstacle(terrain, skill, newKey))
                {
                    result.Add(node);
                }
            }

            // Counts down from the far end, so on this side the tiles are listed from far to near.
            for (int j = chioseY + range[1]; j > chioseY + range[0]; j--)
            {
                string newKey = chioseX + "," + j;
                MoveNode node = new MoveNode(newKey, 0);
                if (!result.Contains(node) && newKey != chioseKey && IsChioseObstacle(terrain, skill, newKey))
                {
                    result.Add(node);
                }
            }

            for (int i = chioseX - range[1]; i < chioseX - range[0]; i++)
            {
                string newKey = i + "," + chioseY;
                MoveNode node = new MoveNode(newKey, 0);
                if (!result.Contains(node) && newKey != chioseKey && IsChioseObstacle(terrain,skill, newKey))
                {
                    result.Add(node);
                }
            }

            for (int i = chioseX + range[1]; i > chioseX + range[0]; i--)
            {
                string newKey = i + "," + chioseY;
                MoveNode node = new MoveNode(newKey, 0);
                if (!result.Contains(node) && newKey != chioseKey && IsChioseObstacle(terrain, skill,newKey))
                {
                    result.Add(node);
                }
            }
        }
        
        return result;
    }

    /// <summary>
    /// 判断选择的格子是否符合移动的条件
    /// </summary>
    /// <param name="terrain"></param>
    /// <param name="skill"></param>
    /// <param name="tempKey"></param>
    /// <returns></returns>
    private bool IsChioseObstacle(Dictionary<string, TerrainValue> terrain, SlgSkillSheet skill, string tempKey)
    {
        // Tiles off the map are never valid targets.
        if (!terrain.ContainsKey(tempKey))
        {
            return false;
        }
        // Obstacle tiles are refused only when AtkMove is not "0"; with AtkMove "0", any tile on
        // the map passes.
        if (terrain.ContainsKey(tempKey)
            && terrain[tempKey].type == TerrainType.obstacle
            && skill.AtkMove != "0")
        {
            return false;
        }
        // Tiles whose type is the enum's zero value are refused under the same AtkMove condition
        // as obstacles.
        if (terrain.ContainsKey(tempKey)
            && terrain[tempKey].type == default(TerrainType)
            && skill.AtkMove != "0")
        {
            return false;
        }
        return true;
    }

    public virtual List<MoveNode> SkillRangeList(SlgSkillSheet slgSkill, string chioseKey)
    {
        // From holds the two shape sizes. FromType 0 gives a rectangle, 1 gives a cross, and any
        // other value gives an empty list.
        int[] range = slgSkill.From;
        List<MoveNode> result = new List<MoveNode>();
        switch (slgSkill.FromType)
        {
            case 0:
                // FromCen is parsed with int.Parse, so a non-numeric value throws here rather than
                // falling back.
                int rangeType = int.Parse(slgSkill.FromCen);
                result = SkillJuXingRangeView(range[0], range[1], chioseKey,slgSkill.RangeType,rangeType);
                break;
            case 1:
                result = SkillShiZiRangeView(range[0], range[1], chioseKey);
                break;
        }
        return result;
    }

    /// <summary>
    /// Gets the path list.
    /// </summary>
    /// <returns>The path list.</returns>
    /// <param name="terrain">Terrain.</param>
    /// <param name="chioseKey">Chiose key.</param>
    public virtual List<string> GetPathList(Dictionary<string, TerrainValue> terrain, string chioseKey)
    {
        // Returns the start tile followed by each step of GetMovePath, so an unreachable target
        // yields just terrainKey.
        List<string> result = new List<string>();
        List<MoveNode> node = GetMovePath(terrain, chioseKey);
        result.Add(terrainKey);
        foreach (MoveNode item in node)
        {
            result.Add(item.key);
        }
        return result;
    }

    //两格子之间的距离
    /// <summary>
    /// Gets the range number.
    /// </summary>
    /// <returns>The range.</returns>
    /// <param name="key1">Key1.</param>
    /// <param name="key2">Key2.</param>
    public int GetGridRange(string key1, string key2)
    {
        // Manhattan distance. For example, "2,3" and "5,1" give 3 + 2 = 5.
        string[] keyArray1 = key1.Split(',');
        string[] keyArray2 = key2.Split(',');
        if (keyArray1.Length != 2 || keyArray2.Length != 2)
        {
            // Keys that don't split into exactly two parts return 99, which is far enough to fail
            // adjacency checks that look for a distance of 1.
            return 99;
        }
        return Mathf.Abs(int.Parse(keyArray1[0]) - int.Parse(keyArray2[0])) + Mathf.Abs(int.Parse(keyArray1[1]) - int.Parse(keyArray2[1]));
    }

    public float AngleTwoPoint(Vector3 target, Vector3 effect)
    {
        // The angle, in degrees, of the vector from effect to target, in -180..180, the same span
        // the angle intervals use. For example, target (0,1) and effect (0,0) give 90.
        return ((float)(Mathf.Atan2(target.y - effect.y, target.x - effect.x) * 180) / Mathf.PI);
    }

    //是否该加入待比较队列中
    public bool IsAddMoveNode(string key, List<MoveNode> t_MoveKey)
    {
        // A linear scan by key: true means the key is not yet in the list.
        foreach (var item in t_MoveKey)
        {
            if (key == item.key)
            {
                return false;
            }
        }
        return true;
    }

    //是否在敌人周围的格子中
    public bool IsEnemyRound(string key, List<string> list)
    {
        // A plain membership test on the side-step list built by GetEnemyRoundKey.
        foreach (var item in list)
        {
            if (key == item)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Gets the enemy round key.
    /// </summary>
    /// <returns>The enemy round key.</returns>
    /// <param name="key">Key.</param>
    public List<string> GetEnemyRoundKey(string key, Dictionary<int, RoleBase> roleBaseMgr)
    {
        // Collects the tiles beside key that a unit at key may not side-step into, one pair for
        // each adjacent enemy. Duplicates can appear when several enemies touch the same tile.
        List<string> result = new List<string>();
        foreach (KeyValuePair<int, RoleBase> item in roleBaseMgr)
        {
            // Team is compared with BattleManager's current roleBase, not with this unit.
            // Stealthed units are ignored, and only enemies exactly one step away count.
            if (item.Value.SubTeam != BattleManager.Instance.roleBase.SubTeam
                && !item.Value.Buff.IsBuff(RoleBuff.Stealth) && GetGridRange(key, item.Value.terrainKey) == 1)
            {
                string[] keyArray = key.Split(',');
                string[] roleKeyArray = item.Value.terrainKey.Split(',');
                // For an enemy above or below (different first number), the left and right tiles
                // are listed. For example, key "5,5" with an enemy at "4,5" lists "5,4" and "5,6".
                if (keyArray[0] != roleKeyArray[0])
                {
                    string leftKey = keyArray[0] + "," + (int.Parse(keyArray[1]) - 1);
                    string rightKey = keyArray[0] + "," + (int.Parse(keyArray[1]) + 1);
                    result.Add(leftKey);
                    result.Add(rightKey);
                }
                // For an enemy to the left or right (different second number), the tiles above and
                // below are listed.
                if (keyArray[1] != roleKeyArray[1])
                {
                    string upKey = (int.Parse(keyArray[0]) - 1) + "," + keyArray[1];
                    string downKey = (int.Parse(keyArray[0]) + 1) + "," + keyArray[1];
                    result.Add(upKey);
                    result.Add(downKey);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Gets the move path.
    /// </summary>
    /// <returns>The move path.</returns>
    public List<MoveNode> GetMovePath(Dictionary<string, TerrainValue> terrain, string chioseKey)
    {
        // Recomputes the full move range, then builds a path by walking back from the chosen tile
        // through ever-smaller gridNum values.
        List<MoveNode> total = new List<MoveNode>();
        total = RoleMoveRangeView(terrain);
        List<MoveNode> node = new List<MoveNode>();
        MoveNode tempKey = GetMoveNode(chioseKey, total);
        // A tile outside the move range yields an empty path.
        if (tempKey == null)
        {

            Debuger.Log(string.Empty);
            return node;
        }
        // Starts one step below the target's distance. A target at distance 0 (the start) gives
        // -1, so the path is just that node.
        int count = tempKey.gridNum - 1;
        node.Add(tempKey);
        while (count > 0)
        {
            foreach (var item in total)
            {
                // Takes the first tile in total order that is one step closer and adjacent to the
                // last tile picked, skipping tiles marked isAttackRange.
                if (item.gridNum == count && GetGridRange(item.key, node[node.Count - 1].key) == 1 && !item.isAttackRange)
                {
                    node.Add(item);
                    count--;
                    break;
                }
            }
        }
        // The backward walk is collected target-first; sorting by gridNum gives first step to
        // target, with the start tile excluded. A target at distance 3 gives [1, 2, 3].
        return node.OrderBy(p => p.gridNum).ToList();
    }

    /// <summary>
    /// Gets the move node.
    /// </summary>
    /// <returns>The move node.</returns>
    /// <param name="key">Key.</param>
    /// <param name="node">Node.</param>
    public MoveNode GetMoveNode(string key, List<MoveNode> node)
    {
        // Returns the first node with a matching key, or null when none matches.
        foreach (var item in node)
        {
            if (key == item.key)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Gets the move direct.
    /// </summary>
    /// <returns>The move direct.</returns>
    /// <param name="current">Current.</param>
    /// <param name="moveKey">Move key.</param>
    public RoleEnum GetMoveDirect(string current, string moveKey)
    {
        // Picks the facing from the first number before the second. A first number that decreases
        // gives Up and one that increases gives Down; otherwise the second number decides between
        // Left and Right. Equal keys keep the current facing.
        if (current == moveKey)
        {
            return roleEnum;
        }
        string[] currentArray = current.Split(',');
        string[] moveKeyArray = moveKey.Split(',');
        if (int.Parse(currentArray[0]) > int.Parse(moveKeyArray[0]))
        {
            return RoleEnum.Up;
        }
        else if (int.Parse(currentArray[0]) < int.Parse(moveKeyArray[0]))
        {
            return RoleEnum.Down;
        }
        else if (int.Parse(currentArray[1]) > int.Parse(moveKeyArray[1]))
        {
            return RoleEnum.Left;
        }
        else if (int.Parse(currentArray[1]) < int.Parse(moveKeyArray[1]))
        {
            return RoleEnum.Right;
        }
        // Reached when the keys differ as text but parse to the same numbers, such as "03,2" and
        // "3,2".
        return RoleEnum.Up;
    }

    public RoleEnum GetSkillDirect(string current, string moveKey)
    {
        // Picks the facing along the axis with the larger gap. For example, "5,5" to "3,4" has
        // gaps 2 and 1, so the first number decides, and Up is returned.
        string[] currentArray = current.Split(',');
        string[] moveKeyArray = moveKey.Split(',');
        int xSub = Mathf.Abs(int.Parse(currentArray[0]) - int.Parse(moveKeyArray[0]));
        int ySub = Mathf.Abs(int.Parse(currentArray[1]) - int.Parse(moveKeyArray[1]));
        if (xSub > ySub)
        {
            if (int.Parse(currentArray[0]) > int.Parse(moveKeyArray[0]))
            {
                return RoleEnum.Up;
            }
            else if (int.Parse(currentArray[0]) < int.Parse(moveKeyArray[0]))
            {
                return RoleEnum.Down;
            }
        }
        if (xSub < ySub)
        {
            if (int.Parse(currentArray[1]) > int.Parse(moveKeyArray[1]))
            {
                return RoleEnum.Left;
            }
            else if (int.Parse(currentArray[1]) < int.Parse(moveKeyArray[1]))
            {
                return RoleEnum.Right;
            }
        }
        // Exact diagonals go to Left or Right. For example, "5,5" to "4,4" gives Left. The same
        // tile falls through to Null.
        if (xSub == ySub)
        {
            if (int.Parse(currentArray[1]) > int.Parse(moveKeyArray[1]))
            {
                return RoleEnum.Left;
            }
            else if (int.Parse(currentArray[1]) < int.Parse(moveKeyArray[1]))
            {
                return RoleEnum.Right;
            }
        }
        return RoleEnum.Null;


    }

    /// <summary>
    ///  是否是出生点
    /// </summary>
    /// <returns></returns>
    public bool IsCSD(string key)
    {
        // Team 1 is barred from csdB tiles and team 2 from csdA tiles. Any other team value is
        // never barred.
        if (RoleBase.team == 1 && TerrainManager.Instance.csdB.ContainsKey(key))
        {
            return true;
        }
        else if (RoleBase.team == 2 && TerrainManager.Instance.csdA.ContainsKey(key))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 扣除hp
    /// </summary>
    public void SubHp(int subHp, int Hp, int currentHp, TextType type)
    {
        // Shows a damage number, then queues a 25-tick countdown of the displayed HP on the
        // component's hpAdd queue. It acts only when the roleBase field is already filled.
        int sub = subHp;
        if (roleBase != null)
        {
            TextHpMpValue uiValue = new TextHpMpValue();
            uiValue.num = sub;
            uiValue.type = type;
            BattleManager.Instance.ProcessMenu(SlgBattleState.RoleHpMpText, roleBase, uiValue);

            // The damage is split evenly over the ticks. For example, subHp 50 removes 2 per tick
            // from the local currentHP copy, with 0.02 passed as the interval argument.
            int count = 25;
            float expFrame = (float)sub / count;
            float currentHP = currentHp;

            roleBase.hpAdd.AddRoleQueue(() =>
            {
                roleBase.gameObject.AddComponent<SetInterval>().StartFunCount(0, count, 0.02f, () =>
                {
                    currentHP -= expFrame;
                }, () =>
                {
                    // The finish callback sets IsQue on the hpAdd queue once the last tick has
                    // run.
                    roleBase.hpAdd.IsQue = true;
                });
            });
        }
    }

    public void AddHp(int addHp)
    {
        // Only requests the heal text through BattleManager; no HP value is changed here.
        TextHpMpValue uiValue = new TextHpMpValue();
        uiValue.num = addHp;
        uiValue.type = TextType.AddHp;
        BattleManager.Instance.ProcessMenu(SlgBattleState.RoleHpMpText, roleBase, uiValue);
    }

    public void SetIsMove(bool isTrue)
    {
        isMove = isTrue;
    }

    public void SetTheArticle(bool isTrue)
    {
        isTheArticle = isTrue;
    }

    public void SetRoleEnum(RoleEnum type)
    {
        roleEnum = type;
    }

    public void SetChioseKey(string key)
    {
        // Both keys are always written together, which keeps the range views (terrainKey) and the
        // fog test (currentKey) pointing at the same tile.
        terrainKey = key;
        currentKey = key;
    }
}
