/*
 * Battle-in-progress state that builds its child tree in the constructor. It registers nine
 * handlers, from move rules to equipment change, each under its own SlgBattleState key. Callers
 * look handlers up in the children map and dispatch to them. Its own enter, update, leave, damage
 * and display hooks do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;
using protobuf;

 public class SlgBattleing : BattleState
 {
       public SlgBattleing(string name)
          : base(name)
     {
         // The Chinese strings are only stored in each node's name field. Add keeps the first node
         // per key, so a repeated key here would drop the later handler without error.
         RoleMoveRule roleMovewRule = new RoleMoveRule("角色行动规则");
         RoleAddExp roleAddExp = new RoleAddExp("角色添加经验");
         RoleLevelUp roleLevelUp = new RoleLevelUp("角色升级");
         RoleHpMpText roleHpMpText = new RoleHpMpText("角色hpmp跳字");
         CrystalHpText crystalHpText = new CrystalHpText("水晶hp跳字");
         UpdateCrystalInfo updateCrystalInfo = new UpdateCrystalInfo("更新水晶信息");
         RoleTextAddRes roleTextAddRes = new RoleTextAddRes("更新水晶资源跳字");
         TerrainResources terrainResources = new TerrainResources("更新地图资源");
         RoleChangeEquip roleChangeEquip = new RoleChangeEquip("角色切换装备");
         Add(SlgBattleState.RoleMoveRule, roleMovewRule);
         Add(SlgBattleState.RoleAddExp, roleAddExp);
         Add(SlgBattleState.RoleLevelUp, roleLevelUp);
         Add(SlgBattleState.RoleHpMpText, roleHpMpText);
         Add(SlgBattleState.CrystalHpText, crystalHpText);
         Add(SlgBattleState.UpdateCrystalInfo, updateCrystalInfo);
         Add(SlgBattleState.RoleTextAddRes, roleTextAddRes);
         Add(SlgBattleState.TerrainResources,terrainResources);
         Add(SlgBattleState.RoleChangeEquip,roleChangeEquip);
     }
       public override void OnEnter()
       {
       }

       public override void Update()
       {
       }

       public override void OnLeave()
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
