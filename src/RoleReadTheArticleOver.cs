/*
 * Ends a role's action once its bar finishes. It closes the bar, and if the local player's role
 * was reading, it sends action messages and reacts to whatever sits on the role's current terrain
 * tile. It then hands BattleManager's own roleBase on to RoleMove if the role has not moved yet,
 * or to RoleMoveRule if it has.
 */
using System;
using UnityEngine;

/// <summary>
/// 行动结束
/// </summary>
public class RoleReadTheArticleOver : BattleTree
{
    public RoleReadTheArticleOver(string name) : base(name)
    {
    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        roleBase.CloseReadTheArtlice();

        if (roleBase.isTheArticle && roleBase.IsMyself())
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort) 12032, (Action) null));
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort) 24011, "action", 1.5f));

            // Tiles absent from terrainValue skip all tile handling but still reach the state
            // switch below.
            if (TerrainManager.Instance.terrainValue.ContainsKey(roleBase.terrainKey))
            {
                var terrain = TerrainManager.Instance.terrainValue[roleBase.terrainKey];

                if (terrain.zy != null)
                {
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort) 12056, terrain.zy.id));
                }

                // On the new-player map a tile with xyId goes to Battle_NewPlayerLogic and returns
                // early, so neither the tile request nor the state switch below runs.
                if (BattleManager.mapType == MapType.MapNewPlayer && terrain.xyId != null)
                {
                    Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.AddEquip, null);
                    return;
                }

                if (BattleManager.mapType == MapType.MapNewPlayer)
                {
                    if (Battle_NewPlayerLogic.processId == 14 || Battle_NewPlayerLogic.processId == 17)
                    {
                        MsgCenter.Instance.SendToMsg(new MsgBase((ushort) 2292));
                    }
                }

                if (terrain.xyId != null)
                {
                    int xyIdType = terrain.xyIdType;

                    if (xyIdType == 1)
                    {
                        Debuger.Log("请求获取装备");
                    }

                    // Only xyIdType values 1 to 4 send the request; type 1 also logs first, and
                    // other values send nothing.
                    if (xyIdType >= 1 && xyIdType <= 4)
                    {
                        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort) 12026, terrain.xyId.pid, xyIdType));
                    }
                }
            }
        }

        if (!roleBase.isMove)
        {
            BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMove, BattleManager.Instance.roleBase);
        }
        else
        {
            BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveRule, BattleManager.Instance.roleBase);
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
