/*
 * Movement state. On entry it looks for the nearest enemy within 20 grid steps and picks a
 * reachable cell close to it. It then sends packet 220 with the path to that cell. If there is no
 * enemy in range, or no suitable cell near it, a random reachable cell other than the current one
 * is chosen instead. FindHp offers a lowest-hp enemy search.
 */
using System.Collections.Generic;
using UnityEngine;
using protobuf;
/// <summary>
/// 寻找目标（如 地方敌人 应该寻找最加的方式）
/// </summary>
public class RoleFindTheTarget : AIBase
{
    private RoleBase currentRoleBase;

    public override void OnEnterState(RoleBase role)
    {
        // 20 is both the enemy search radius and the starting limit on a candidate cell's gridNum.
        int range = 20;

        //----查找自己相邻范围内的单位
        RoleBase roleFind = DisEnemyNear(BattleManager.Instance.roleBaseMr, role, range);

        if (roleFind != null)
        {
            //有寻找那么开始移动
            List<MoveNode> listNode = role.RoleMoveRangeView(TerrainManager.Instance.terrainValue);
            // An empty string means no cell met all the conditions.
            string mo = FindEnemyMove(roleFind, role, listNode, range, TerrainManager.Instance.terrainValue);
            if (mo != string.Empty)
            {
                SendMove(role, mo);
            }
            else
            {
                mo = RandMove(role);
                if (mo != string.Empty)
                    SendMove(role, mo);
            }
        }
        else
        {
            string mo = RandMove(role);
            if (mo != string.Empty)
            {
                SendMove(role, mo);
            }
            else
            {
                Debuger.Log("出错了随机移动找不到");
            }
        }


    }

    public override void OnLeaveState(RoleBase role)
    {
        
    }

    public override void UpdateState()
    {
      
    }


    private string FindEnemyMove(RoleBase roleTemp, RoleBase my, List<MoveNode> listNode,int range, Dictionary<string, TerrainValue> terrain)
    {

        // Candidate cells are taken from the enemy's range view for a single range value. A cell
        // is accepted only if all of these hold: its gridNum is below the best so far, which
        // starts at range, so 20 itself fails; it is within MoveRange of the mover by Manhattan
        // distance; the terrain marks it IsMove; and it is in the mover's reachable list. The best
        // is lowered on each match, so the result is the smallest gridNum, and the first one wins
        // ties.
        List<MoveNode> Nodes = roleTemp.RoleSkillRangeView(new int[] { range }, terrain, string.Empty);

        string key = string.Empty;
        foreach (MoveNode item in Nodes)
        {
            int currRange = GetGridRange(my.terrainKey, item.key);
            if (item.gridNum < range && currRange <= my.MoveRange && terrain[item.key].IsMove == true && GetMoveNode(item.key, listNode) != null)
            {
                range = item.gridNum;
                key = item.key;
            }
        }


        return key;
    }


    private string RandMove(RoleBase role)
    {
        List<MoveNode> moveNode = role.RoleMoveRangeView(TerrainManager.Instance.terrainValue);

        // Starting from the current cell forces the loop to pick until it gets a different key.
        string key = role.terrainKey;
        int rand = 0;
        while (key == role.terrainKey)
        {
            // A single reachable node is returned even if it is the current cell; rand is still 0
            // at this point. No nodes returns an empty string.
            if (moveNode.Count == 1)
            {
                return moveNode[rand].key;
            }
            if (moveNode.Count == 0)
            {
                return string.Empty;
            }
            // The integer Range excludes its upper bound, so every index from 0 to Count - 1 can
            // be drawn.
            rand = Random.Range(0, moveNode.Count);

            key = moveNode[rand].key;
        }
        return key;
    }



    private void SendMove(RoleBase role,string chioseKey)
    {
        // Each step of the path to the chosen cell is copied into xys in order.
        List<string> list = role.GetPathList(TerrainManager.Instance.terrainValue, chioseKey);
        Client220 c220 = new Client220();
        c220.id = PlayerManager.Instance.currentRoomId;
        foreach (var item in list)
        {
            c220.xys.Add(item);
        }

        byte[] sendBits = ProtobuferTool.Serialize(c220);
        byte[] bags = CloseSendBag.BuildDataPackage(220, sendBits);
        NetWorkToServer netWorkToSever = NetWorkManager.Instance.GetNetWorkToServer(role.id);
        netWorkToSever.PutSendMesgToPool(new NetWorkMsgBass(bags));
    }






    /// <summary>
    /// 推算和自己相邻范围内的敌对单位
    /// </summary>
    /// <param name="roleBaseMgr"></param>
    /// <param name="role"></param>
    /// <param name="range"></param>
    /// <returns></returns>
    public RoleBase DisEnemyNear(Dictionary<int, RoleBase> roleBaseMgr, RoleBase role,int range)
    {
        RoleBase roleBase = null;
        int r = range;
        var list = roleBaseMgr.Values;

        foreach (var item in list)
        {
            // Because the test is <=, a later enemy at the same distance replaces an earlier one,
            // and the limit shrinks to each match. Example: enemies at 5 and then 3 give the one
            // at 3. The result is null when no enemy is within range.
            int ragne = GetGridRange(item.terrainKey, role.terrainKey);
            if (ragne <= r && item.SubTeam != role.SubTeam)
            {
                roleBase = item;
                r = ragne;
            }
        }
        return roleBase;
    }


    /// <summary>
    /// 找到血量最少的单位
    /// </summary>
    /// <returns></returns>
    public RoleBase FindHp(Dictionary<int, RoleBase> roleBaseMgr, RoleBase role)
    {
        RoleBase roleBase = null;
        int hp = 999999;
        var list = roleBaseMgr.Values;

        foreach (var item in list)
        {
            // The strict < keeps the first of enemies with equal hp. The start value 999999 means
            // any enemy with less hp than that qualifies.
            if (item.SubTeam != role.SubTeam && item.Hp < hp)
            {
                hp = item.Hp;
                roleBase = item;
            }
        }
        return roleBase;
    }




    public RoleBase FindCrystal(Dictionary<int, RoleBase> crystalMgr, RoleBase role)
    {
        for (int i = 0; i < crystalMgr.Count; i++)
        {

        }
        return null;
    }



}
