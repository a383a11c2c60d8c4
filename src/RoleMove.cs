/*
 * Holds the movement branch of the battle tree. RoleMove shows the reachable range and owns four
 * child states. RoleMoveReady starts the move timer, and RoleMoveGrid walks or teleports the role
 * along listKey. RoleMoveOffset places the role on a given tile, and RoleMoveEnd snaps it to
 * moveChioseKey and reopens the player's controls. The states share path data through listKey,
 * moveChioseKey, moveTrue and changeKey, so RoleMoveGrid needs listKey filled first and
 * RoleMoveEnd needs moveChioseKey set first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Implements BI_RoleDied. Both its death hook and leaving the state close the role's range
/// display.
/// </summary>
public class RoleMove : BattleTree, BattleInterfaceBase, BI_RoleDied
{
    public RoleMove(string name) : base(name)
    {
        RoleMoveGrid roleMoveExe = new RoleMoveGrid("移动中");
        RoleMoveReady roleMoveReady = new RoleMoveReady("移动准备");
        RoleMoveEnd roleMoveEnd = new RoleMoveEnd("移动结束");
        RoleMoveOffset moveOffset = new RoleMoveOffset("移动偏移");
        Add(SlgBattleState.RoleMoveGrid, roleMoveExe);
        Add(SlgBattleState.RoleMoveEnd, roleMoveEnd);
        Add(SlgBattleState.RoleMoveReady, roleMoveReady);
        Add(SlgBattleState.RoleMoveOffset, moveOffset);
        BattleManager.Instance.AddBattleInterface(SlgBattleState.RoleMove, this);
    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        // Reachable nodes are computed from the current terrain and sent with the role name, so
        // the display can later be closed per role.
        List<MoveNode> movevalue = roleBase.RoleMoveRangeView(TerrainManager.Instance.terrainValue);
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SlgMsg.TERRAIN_MOVE_RANGE, movevalue, roleBase.roleName));
        roleBase.currentBattleState = SlgBattleState.RoleMove;
    }

    public override void Display(int depth)
    {
    }

    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
        // The passed sheet supplies only an ID. The role's own copy from Skill is the one read for
        // HitMove and HitStiff.
        SlgSkillSheet skill = (SlgSkillSheet)data;
        skill = roleBase.Skill.GetSlgSkill(skill.ID);
        // When HitMove is anything but "0", the reaction is queued on attackMoveEnd: it stiffens
        // the role for HitStiff or, if that is 0, returns to RoleMoveRule. Otherwise only a
        // non-zero HitStiff acts, and it acts at once.
        if (skill.HitMove != "0")
        {
            roleBase.attackMoveEnd.AddRoleQueue(() =>
            {
                if (skill.HitStiff != 0)
                {
                    roleBase.OpenTheArtlice(skill.HitStiff);
                }
                else
                {
                    BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveRule, roleBase);
                }
            });
        }
        else
        {
            if (skill.HitStiff != 0)
            {
                roleBase.OpenTheArtlice(skill.HitStiff);
            }
        }
    }
    public void RoleDiedProcess(RoleBase roleBase)
    {
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SlgMsg.TERRAIN_CLOSE_RANGE, roleBase.roleName));
    }
    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SlgMsg.TERRAIN_CLOSE_RANGE, roleBase.roleName));
    }
}
public class RoleMoveEnd : BattleTree
{
    public RoleMoveEnd(string name) : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        // Strictly snaps the role to moveChioseKey, which RoleMoveGrid or RoleMoveOffset must
        // already have set.
        roleBase.RoleChangePos(roleBase.terrainKey, roleBase.moveChioseKey, true);//人物严格的移动到目标点
        if (roleBase.IsMyself())
        {
            roleBase.Skill.AiChioseSkill();
            // AiChioseSkill may change currentBattleState, so RoleMoveRule is entered only if the
            // role was not left in SkillRange.
            if (roleBase.currentBattleState != SlgBattleState.SkillRange)
            {
                BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveRule, roleBase);//判断主界面弹出
            }
            MsgCenter.Instance.SendToMsg(new MsgBase((ushort)SlgMsg.OPEN_REALSE_MAGIC));
            MsgCenter.Instance.SendToMsg(new MsgBase((ushort)SlgMsg.OPEN_HEZUONENGLIANGUI));//打开组队能量
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgGrup.Mapui, "action", 1.5f));//打开滑动提示
            if (BattleManager.mapType == MapType.MapNewPlayer)
            {
                if (Battle_NewPlayerLogic.processId == 15)//新手引导
                {
                    MsgCenter.Instance.SendToMsg(new MsgBase((ushort)SlgMsg.NEW_PLAYER_GUIDE));
                }
                if (Battle_NewPlayerLogic.processId == 18)//新手引导
                {
                    NewPlayerSheet sheet = NewPlayerSheet.Get(1);
                    // Step 18 fires only when the role stands on the tile whose key is the sheet's
                    // first two items joined by a comma.
                    if (sheet.Item[0] + "," + sheet.Item[1] == roleBase.terrainKey)
                    {
                        MsgCenter.Instance.SendToMsg(new MsgBase((ushort)SlgMsg.NEW_PLAYER_GUIDE));
                    }
                }
            }
        }
        // A dead role keeps its death pose instead of returning to Idle.
        if (roleBase.Hp > 0)
        {
            roleBase.GetAnimator().RolePlayAnimator(RoleAnimation.Idle, 0, roleBase.roleEnum);
           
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
public class RoleMoveGrid : BattleTree
{
    public RoleMoveGrid(string name)
        : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        //移动到下个点，摄像机锁定
        TerrainManager.Instance.StarMoveChange(roleBase.terrainKey);
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SlgMsg.SET_FOG_VIEW_RANGE, roleBase.terrainKey));
        // Elapsed move time from moveTrue, clamped at 0.
        float time = roleBase.moveTrue.GetTime();
        if (time <= 0)
        {
            time = 0f;
        }
        // The full path duration is listKey.Count * roleSpeed. If that much time has already
        // passed, the role jumps to the last key. listKey must hold at least one key, because this
        // branch reads its last element.
        if (time >= roleBase.listKey.Count * roleBase.roleSpeed)
        {//瞬移
            roleBase.moveChioseKey = roleBase.listKey[roleBase.listKey.Count - 1];
            TerrainManager.Instance.SetTerrainPos(roleBase.moveChioseKey, roleBase.gameObject, TransType.Role, 0, 0, 0);

            if (roleBase.IsMyself())
            {
                MsgCenter.Instance.SendToMsg(new MsgBase((ushort)SlgMsg.OPEN_REALSE_MAGIC_SKILL));//打开释放魔法技能按钮
            }
            roleBase.changeKey.PlayClent();
        }
        else
        {
            // The remaining time is spread over the steps. Example: 4 keys, roleSpeed 0.25 and 0.4
            // elapsed give yuTime 0.6 and roleMove 0.15 per step.
            float yuTime = roleBase.listKey.Count * roleBase.roleSpeed - time;
            roleBase.roleMove = yuTime / roleBase.listKey.Count;
            List<string> tempList = roleBase.listKey;
            List<MoveNode> moveNodeList = new List<MoveNode>();
            int index = 0;
            foreach (var item in tempList)
            {
                MoveNode node = new MoveNode(item, index++, string.Empty);
                moveNodeList.Add(node);
            }
            roleBase.moveChioseKey = tempList[tempList.Count - 1];
            // The camera follows only when the role is within camera range, and it moves over the
            // same remaining time.
            if (BattleManager.Instance.IsCameraRange(roleBase.transform))
            {
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgGrup.Camera, Camera_Move_Type.MOVE, yuTime, roleBase.terrainKey));
            }

            roleBase.RoleMovePath(moveNodeList, () =>
            {

                // On the new-player map, the end of the walk drives RoleMoveEnd directly.
                // Elsewhere, only the own role's magic button opens here.
                if (BattleManager.mapType == MapType.MapNewPlayer)
                {
                    BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveEnd, roleBase, null, false);
                }
                else
                {
                    if (roleBase.IsMyself())
                    {
                        MsgCenter.Instance.SendToMsg(new MsgBase((ushort)SlgMsg.OPEN_REALSE_MAGIC_SKILL));//打开释放魔法技能按钮
                    }
                }
                roleBase.changeKey.PlayClent();
            });
        }

        roleBase.currentBattleState = SlgBattleState.RoleMoveGrid;
    }

    public override void Display(int depth)
    {
    }

    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
        SlgSkillSheet skill = (SlgSkillSheet)data;
        if (skill.HitStiff != 0)
        {
        }
        if (skill.HitMove != "0")
        {
        }
        if (roleBase.Hp <= 0)
        {
        }
    }

    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {
    }
}

public class RoleMoveOffset : BattleTree
{
    public RoleMoveOffset(string name)
        : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {

        // data must be the target tile key. It is stored in moveChioseKey before RoleMoveEnd runs,
        // because RoleMoveEnd snaps the role to that key.
        string endKey = (string)data;
        roleBase.moveChioseKey = endKey;
        TerrainManager.Instance.SetTerrainPos(endKey, roleBase.gameObject, TransType.Role, 0, 0, 0);
        BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveEnd, roleBase);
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
