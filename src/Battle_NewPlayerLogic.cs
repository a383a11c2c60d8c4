/*
 * Maps each BattleLogicType guide step to direct calls on BattleManager's player role,
 * InterimManager's temporary items, EffectManager and MsgCenter messages. The whole class is
 * static, so processId and isPause are shared by every caller. Callers pass a step type plus a
 * payload whose type depends on the step. IsPause lets other code check the shared processId
 * together with a progress value.
 */
using Game.Tools;
using protobuf;
using System.Collections.Generic;
using UnityEngine;
public class Battle_NewPlayerLogic  {

	/// <summary>
	/// Nothing in this class assigns processId; IsPause compares it against 14.
	/// </summary>
	public static int processId = 0;
	/// <summary>
	/// Set to 1 and 2 by the ReadTheArtlicePause and ReadTheArtliceGoOn cases; nothing here sets it
	/// back to 0.
	/// </summary>
	public static int isPause = 0;//0否  1暂停  2继续

	/// <summary>
	/// processId 14 with process 0.5 gives true, with 0.2 gives false; any other processId always
	/// gives false.
	/// </summary>
	public static bool IsPause(float process){
		if (processId == 14 && process >= 0.33f)
			return true;
		return false;
	}

	/// <summary>
	/// data is cast per case: List&lt;string&gt; for Move, SkillValue for SkillAttack, and int for
	/// SkillDamange and SellEquip. A wrong type throws InvalidCastException, and a null unboxed to
	/// int throws. A type that matches no case does nothing.
	/// </summary>
	public static void SendNewPlayerLogic(BattleLogicType type , object data = null){
		switch (type){
			case BattleLogicType.Reset:
				BattleManager.Instance.ProcessMenu(SlgBattleState.ReadTheArticle, BattleManager.Instance.roleBase , BattleManager.Instance.roleBase.time , true);
				break;
			case BattleLogicType.Defence:
				BattleManager.Instance.ProcessMenu(SlgBattleState.ReadTheArticle,BattleManager.Instance.roleBase,BattleManager.Instance.roleBase.time,true);
				// Same menu call as Reset, followed by the defence animation on the player role.
				BattleManager.Instance.roleBase.GetAnimator().RolePlayAnimator(RoleAnimation.Defence,0,BattleManager.Instance.roleBase.roleEnum);
				break;
			case BattleLogicType.Move:
				var readyValue = new ReadyValue();
				readyValue.key = (List<string>)data;
				readyValue.time = 10;
				BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveReady,BattleManager.Instance.roleBase , readyValue , true);
				break;
            case BattleLogicType.SkillAttack:
					var sv = (SkillValue)data;
					var skillSheet = SlgSkillSheet.Get(sv.skillId);
					int hp = skillSheet.HPCost;
					// SubHp gets the before and after values computed before the subtraction
					// below. With Hp 50 and HPCost 10 it receives (10, 40, 50), then Hp becomes
					// 40. The subtraction itself runs even when the cost is not positive.
					if (hp > 0)
					{
						BattleManager.Instance.roleBase.SubHp(hp, BattleManager.Instance.roleBase.Hp - skillSheet.HPCost, BattleManager.Instance.roleBase.Hp, TextType.CasterHp);
					}
					BattleManager.Instance.roleBase.Hp -= hp;
					BattleManager.Instance.roleBase.Mp -= skillSheet.MPCost;
					BattleManager.Instance.ProcessMenu(SlgBattleState.SkillCasterReady,BattleManager.Instance.roleBase, sv , true);
					break;
			case BattleLogicType.SkillDamange:
					var damageSkillId = (int)data;
					// Role 111 is the target used here and by AddMoney. The damage value carries a
					// fixed num of 100, no crit and an hp of 0, and animationHp starts from the
					// target's current Hp.
					var dummy  = BattleManager.Instance.GetRoleBaseByName(111);
					var dv = new DamageValue();
					dv.hp = 0;
					dv.animationHp = dummy.Hp;
					dv.num = 100;
					dv.isCrit = false;
					dv.slgSkill = SlgSkillSheet.Get(damageSkillId);
					dv.casterId = BattleManager.Instance.roleBase.id;
					dv.isPlaySD = true;
					BattleManager.Instance.ProcessMenu(SlgBattleState.SkillDamage, dummy, dv, false);
				break;
			case BattleLogicType.ReadTheArtlicePause:
				isPause = 1;
				break;
			case BattleLogicType.ReadTheArtliceGoOn:
				isPause = 2;
				break;
			case BattleLogicType.AddMoney:
				var roleBaseMonster = BattleManager.Instance.GetRoleBaseByName(111);
				var keyMonster = roleBaseMonster.terrainKey;
				var effectkill = EffectManager.Instance.ShowEffect("jinbi", keyMonster, 2);
				// The "+100" label and its terrain placement only apply if the effect was created;
				// the gold, quest and welfare messages are sent regardless.
				if (effectkill != null)
				{
					effectkill.GetComponentInChildren<UnityEngine.UI.Text>().text = "+" + 100;
					TerrainManager.Instance.SetTerrainPos(keyMonster, effectkill, TransType.EffectFront);
				}
				//成功修改
				MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgALL.UpdateGold,100));
				//刷新任务
				MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgALL.RefreshQuestType,100));
				//更新新手福利
				MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgALL.NewPlayerWelfare,100));
				break;
			case BattleLogicType.AddEquip:
				MsgCenter.Instance.SendToMsg(new MsgBase((ushort)MsgALL.RefreshEquipment));
				var index = NewPlayerSheet.Get((int)NewPlayerEnum.WeaConsumable_EquipId);
				List<protobuf.Equip> timeEquip = new List<protobuf.Equip>();
				// The item goes into the temporary store in pack status, keyed by its pid as a
				// string. RefreshEquipment is sent before the add and RefreshItemVales after it.
				var itemTempbase = new Equip();
				itemTempbase.id = index.ItemID;
				itemTempbase.pid = equipEnum.WeaponConsumable;
				itemTempbase.status = (int)BagItemStatus.pack;
				timeEquip.Add(itemTempbase);
				InterimManager.Instance.interItems.AddTemp(itemTempbase.pid.ToString(), itemTempbase);
				MsgCenter.Instance.SendToMsg(new MsgBase((ushort)MsgALL.RefreshItemVales));
				break;
            case BattleLogicType.CloseTheArtlice:
                BattleManager.Instance.roleBase.CloseReadTheArtlice();
                break;
			case BattleLogicType.QuickEquip:
				var index1 = NewPlayerSheet.Get((int)NewPlayerEnum.WeaConsumable_EquipId);
				List<protobuf.Equip> timeEquip1 = new List<protobuf.Equip>();
				// Builds the same item as AddEquip but in equip status. The clear, position and
				// change messages run first, then the role's attack type and both weapon skeleton
				// graphics are set from the list.
				var itemTempbase1 = new Equip();
				itemTempbase1.id = index1.ItemID;
				itemTempbase1.pid = equipEnum.WeaponConsumable;
				itemTempbase1.status = (int)BagItemStatus.equip;
				timeEquip1.Add(itemTempbase1);
				MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgALL.EquipClearAll,timeEquip1));
				MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgALL.ChangePositionAreaByPid, 1, itemTempbase1.pid));
				//穿戴
				MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgALL.ChangeEquip,timeEquip1));
				var weaponItem1 =  InterimManager.Instance.GetWeaponItemList(timeEquip1);
				BattleManager.Instance.roleBase.AttType = AnimationManager.Instance.GetActType(weaponItem1);
				AnimationManager.Instance.SetMyWeapon(weaponItem1,BattleManager.Instance.roleBase.GetAnimator().GetSg1(),BattleManager.Instance.roleBase.type,BattleManager.Instance.roleBase);
				AnimationManager.Instance.SetMyWeapon2(weaponItem1,BattleManager.Instance.roleBase.GetAnimator().GetSg2(),BattleManager.Instance.roleBase);
				// A deep copy, so later edits to timeEquip1 do not change the stored first weapon.
				BattleManager.Instance.roleBase.firstSurWeaopn = Untils.DeepCopy(timeEquip1);
				BattleManager.Instance.roleBase.Skill.UpdateConfigSkillId();
				//刷新装备属性
				MsgCenter.Instance.SendToMsg(new MsgBase((ushort)MsgALL.RefreshItemVales));
				break;
			case BattleLogicType.InitAddEquip:
				var itemTempbase2 = new Equip();
				// Fixed id 1 and pid 1, so it is stored under key "1".
				itemTempbase2.id = 1;
				itemTempbase2.pid = 1;
				itemTempbase2.status = (int)BagItemStatus.pack;
				var timeEquip2 = new List<protobuf.Equip>();
				timeEquip2.Add(itemTempbase2);
				InterimManager.Instance.interItems.AddTemp(itemTempbase2.pid.ToString(), itemTempbase2);
				break;
			//出售装备
			case BattleLogicType.SellEquip:
				var equipId = (int)data;
				long tempPid = 0;
				// If several items share the id, the last one found wins. A tempPid of 0 is
				// treated as not found, and nothing is removed or sent.
				foreach (var item in InterimManager.Instance.interItems.GetTemp().Values){
					if (item.id == equipId){
						tempPid = item.pid;
					}
				}
				if (tempPid != 0){
					InterimManager.Instance.interItems.RemoveTemp(tempPid.ToString());
					//刷新背包
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort )MsgALL.RefreshPackage , InterimManager.Instance.interItems.GetTemp().Values));
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgALL.EquipClearSingle, (int)ActDwonGuildType._102));
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgALL.RefreshQuestType,102));
				}
				break;
			case BattleLogicType.EnterBattle:
				// mapType is set before the scene-load message so the new scene sees the
				// new-player map type.
				BattleManager.mapType = MapType.MapNewPlayer;
				MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgALL.LoadSceneTest, "NewBattle"));
				break;
			case BattleLogicType.ExitBattle:
				MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgALL.LoadSceneTest, "GameTown"));
				break;
            case BattleLogicType.OpenTheArtlice:
                BattleManager.Instance.ProcessMenu(SlgBattleState.ReadTheArticle, BattleManager.Instance.roleBase, BattleManager.Instance.roleBase.time, true);
                break;
		}
	}
}
