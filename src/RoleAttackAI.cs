/*
 * Attack state. On entry it collects the role's usable skills. For the first skill whose range
 * covers a cell holding a unit of another SubTeam, it sends packet 226 with that skill and the
 * target cell. If no skill reaches an enemy, it switches to FindTheTarget when role.isMove is
 * false, or to Idle when it is true. The leave and update hooks do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using protobuf;
/// <summary>
/// 战斗AI
/// </summary>
public class RoleAttackAI : AIBase
{
    public override void OnEnterState(RoleBase role)
    {
        //获取技能集合
        List<int> skillId = UseSkillId(role);

        for (int i = 0; i < skillId.Count; i++)
        {
            //获得将要击杀的敌对单位
            int ski = skillId[i];

            //获取技能可攻击范围
            
            if (SkillRangeIsEnmey(ski, BattleManager.Instance.roleBaseMr, role))
            {
                // chioseKey was set as a side effect of the SkillRangeIsEnmey call just above, so
                // it holds the cell that matched this skill.
                Client226 c226 = new Client226();
                c226.id = PlayerManager.Instance.currentRoomId;
                c226.skill = ski;
                c226.xy = chioseKey;
                byte[] sendBits = ProtobuferTool.Serialize(c226);
                byte[] bags = CloseSendBag.BuildDataPackage(226, sendBits);
                NetWorkToServer netWorkToSever = NetWorkManager.Instance.GetNetWorkToServer(role.id);
                netWorkToSever.PutSendMesgToPool(new NetWorkMsgBass(bags));
                Debuger.Log("使用了技能id：" + ski);
                // Returning here leaves the machine in Attack; no further state change happens.
                return;
            }
        }

        if (!role.isMove)
        {
            // This is called from inside Attack's own enter hook. Attack is already current, so
            // its empty leave hook runs before the new state is entered.
            role.FsmMgr.ChangeState(AIState.FindTheTarget, role);
        }
        else
        {
            role.FsmMgr.ChangeState(AIState.Idle, role);
        }
    }

    public override void OnLeaveState(RoleBase role)
    {
        
       
    }

    public override void UpdateState()
    {
        
    }
    /// <summary>
    /// 获取技能（条件：（能量是否足够）（技能是否在CD时））
    /// </summary>
    /// <returns></returns>
    public List<int> UseSkillId(RoleBase role)
    {
        // A missing connection yields an empty list. Otherwise the connection's skill ids are
        // filtered through role.Skill.IsSkillUse, keeping their order.
        NetWorkToServer net = NetWorkManager.Instance.GetNetWorkToServer(role.id);
        List<int> skillId = new List<int>();
        if (net != null)
        {
            for (int i = 0; i < net.skillId.Count; i++)
            {
                if(role.Skill.IsSkillUse(net.skillId[i]))
                {
                    skillId.Add(net.skillId[i]);
                }
            }
        }
        return skillId;
    }
    /// <summary>
    /// Written by SkillRangeIsEnmey and read by OnEnterState. Each AIFSMManger creates its own
    /// RoleAttackAI, so this value is per role.
    /// </summary>
    string chioseKey = string.Empty;
    /// <summary>
    /// 是否攻击目标再技能范围里
    /// </summary>
    /// <returns></returns>
    public bool SkillRangeIsEnmey(int skillId, Dictionary<int,RoleBase> roleBaseMgr,RoleBase role)
    {
        //要攻击单位

        SlgSkillSheet slg = role.Skill.GetSlgSkill(skillId); 
        if (slg != null)
        {
            //技能范围
            List<MoveNode> node = role.RoleSkillRangeView(slg, TerrainManager.Instance.terrainValue, string.Empty);
            // Range cells are checked in order against every unit. The first cell holding a unit
            // of a different SubTeam wins.
            for (int i = 0; i < node.Count; i++)
            {
                var list = roleBaseMgr.Values;

                foreach (var item in list)
                {
                    if (node[i].key == item.terrainKey && item.SubTeam != role.SubTeam)
                    {
                        chioseKey = node[i].key;
                        return true;
                    }
                }
            }

        }
        return false;
    }
}
