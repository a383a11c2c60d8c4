/*
 * Keeps the local player's state in memory: profile values, owned items with a per-gid count of
 * items whose type is above 9, equipped ids, team members, skills with their learned slots, and
 * achievements. Server data comes in through the Init methods and is then kept current by the
 * Refresh, Add, Change and Remove methods; each item change rebuilds dGoods from myGoods.
 * JudgeItemsInSkill rewrites a skill sheet from equipment in three ordered passes, with
 * skGetValueNum recording which fields a replace-style change has already written. Instance is
 * only set in Awake, so callers depend on Awake having run first.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using protobuf;
using System;

/// <summary>
/// 个人信息管理
/// </summary>
public class PlayerManager : ManagerBase
{
	public static PlayerManager Instance;

	private static Dictionary<string,int> ati;

	public UserData user = new UserData ();
	/// <summary>
	/// Keyed by the item's own id, not its gid, so several items may share one gid.
	/// </summary>
	public Dictionary<int, GoodsItemData> myGoods = new Dictionary<int, GoodsItemData> ();
	/// <summary>
	/// Maps gid to how many held items of type above 9 carry it; rebuilt only by InitDGoods.
	/// </summary>
	public Dictionary<int, int> dGoods = new Dictionary<int, int> ();
	public int skilldots = 0;
	/// <summary>
	/// Holds ids of equipped items; InitEquipId fills it with items whose pos is not 0.
	/// </summary>
	public List<int> weaponOnlyID = new List<int> ();
	//当前选中平台房间id(正其在使用的房间)
	public int currentRoomId = 0;
	//当前身体id
	public int currentBodyType = 0;

	/// <summary>
	/// Team members keyed by uid; lookups return null or log when an id is absent.
	/// </summary>
	public Dictionary<int, WarUser> roleInfoList = new Dictionary<int, WarUser> ();
	//玩家所有技能
	public List<int> skill = new List<int> ();
	//武器熟练点
	public int achieveDots = 0;
	public static int PveNum = 1;
	public static int PvpNum = 0;
	//已使用技能
	public List<Skill> usedSkills = new List<Skill> ();
	/// <summary>
	/// ChangeSkillValue records every field written by a change type of 3 or more through AddTemp,
	/// and GetT(name) == 1 is read as that field having been written already; JudgeItemsInSkill
	/// clears it first so no record carries over from an earlier sheet.
	/// </summary>
	public SingletonDictionary<int> skGetValueNum = new SingletonDictionary<int> ();
	/// <summary>
	/// 目前已学会的技能
	/// </summary>
	public List<int> LearnSkill = new List<int>();
	/// <summary>
	/// 已经获得的 身体模型
	/// </summary>
	public List<int> bodyTypes = new List<int>();
	/// <summary>
	/// 荣誉领取信息
	/// </summary>
	public List<Cj> achievements = new List<Cj>();
	//技能点位置
	public Dictionary<int,int> LearnSkillPos = new Dictionary<int, int> ();
	//是否是第一次加载UI界面
	public bool isFirstPlayInUI;

	void Awake ()
	{
		Instance = this;
	}

	/// <summary>
	/// Messages for this manager are handled here, and all others go to MsgCenter.
	/// </summary>
	public void SendMsg (MsgBase msg)
	{
		if (msg.GetManager () == ManagerId.PlayerManager) {
			this.ProcessEvent (msg);
		} else {
			MsgCenter.Instance.SendToMsg (msg);
		}

	}

	/// <summary>
	/// 通过Id 查找参战玩家信息
	/// </summary>
	public WarUser GetRoleInfo (int roleId)
	{
		if (roleInfoList.ContainsKey (roleId)) {
			return roleInfoList [roleId];
		}
		return null;
	}

	/// <summary>
	/// Removes the role info.移除单个玩家信息
	/// </summary>
	public void RemoveRoleInfo (int roleId)
	{
		if (roleInfoList.ContainsKey (roleId)) {
			roleInfoList.Remove (roleId);
		} else {
			Debuger.Log ("查找不到玩家id:" + roleId);
		}
	}

	/// <summary>
	/// 初始化个人信息
	/// </summary>
	public void InitUserMsg (User myUser)
	{
		// The server's coin maps to diamo and metal maps to material.
		user.cash = myUser.cash;
		user.id = myUser.id;
		user.nickname = myUser.nickname;
		user.username = myUser.username;
		user.diamo = myUser.coin;
		user.level = myUser.level;
		user.exp = myUser.exp;
		currentBodyType = myUser.body;
		user.daytask = myUser.daytask;
		user.wood = myUser.wood;
		user.stone = myUser.stone;
		user.material = myUser.metal;
		// Takes the server list by reference, so AddBodyType later adds to that same list.
		bodyTypes = myUser.jbodys;
	}

	/// <summary>
	/// 刷新现金
	/// </summary>
	public void RefreshCash (int num)
	{
		user.cash = num;
	}

	/// <summary>
	/// 刷新钻石
	/// </summary>
	public void RefreshDiamo (int num)
	{
		user.diamo = num;
	}
	/// <summary>
	/// 刷新每日任务
	/// </summary>
	public void RefreshDayTask (DayTask task)
	{
		user.daytask = task;
	}

	/// <summary>
	/// 刷新木头
	/// </summary>
	public void RefreshWood (int num)
	{
		user.wood = num;	
	}

	/// <summary>
	/// 刷新石头
	/// </summary>
	public void RefreshStone (int num)
	{
		user.stone = num;
	}

	/// <summary>
	/// 刷新金属
	/// </summary>
	public void RefreshMaterial (int num)
	{
		user.material = num;
	}

	/// <summary>
	/// 初始化道具
	/// </summary>
	public void InitGoods (User myUser)
	{
		/*
		 * type 1-9是背包中的道具
		 * type 大于9是图鉴
		 */
		for (int i = 0; i < myUser.items.Count; i++) {
			// myGoods is not cleared first, so an id already held keeps its old data.
			if (!myGoods.ContainsKey (myUser.items [i].id)) {
				myGoods.Add (myUser.items [i].id, new GoodsItemData (myUser.items [i].id, myUser.items [i].gid, myUser.items [i].type, myUser.items [i].pos, myUser.items [i].qhlevel, myUser.items [i].num));
			}
		}
		InitDGoods (myGoods);
	}

	/// <summary>
	/// 统计图鉴道具数量
	/// </summary>
	public void InitDGoods (Dictionary<int, GoodsItemData> allGoods)
	{
		// Clearing and then recounting keeps counts exact after any change; two held items of type
		// 12 with gid 9000 give dGoods[9000] = 2.
		dGoods.Clear ();
		foreach (GoodsItemData goods in allGoods.Values) {
			if (goods.type > 9) {
				AddDGoods (goods);
			}
		}
	}

	public void AddDGoods (GoodsItemData goods)
	{
		if (dGoods.ContainsKey (goods.gid)) {
			dGoods [goods.gid]++;
		} else {
			dGoods.Add (goods.gid, 1);
		}
	}

	/// <summary>
	/// 添加道具
	/// </summary>
	public void AddGoods (Item item)
	{
		// An id already held is left as it is; ChangeGoods replaces the data instead.
		if (!myGoods.ContainsKey (item.id)) {
			myGoods.Add (item.id, new GoodsItemData (item.id, item.gid, item.type, item.pos, item.qhlevel, item.num));
		}
		InitDGoods (myGoods);
	}

	/// <summary>
	/// 更改道具(更改装备等级 更改装备位置 更改道具数量)
	/// </summary>
	public void ChangeGoods (Item item)
	{
		int oldId = 0;
		// oldId ends as item.id when that key is held, else it stays 0 and key 0 is the one
		// removed.
		foreach (int id in myGoods.Keys) {
			if (id == item.id) {
				oldId = id;
			}
		}
		myGoods.Remove (oldId);
		myGoods.Add (item.id, new GoodsItemData (item.id, item.gid, item.type, item.pos, item.qhlevel, item.num));
		InitDGoods (myGoods);
	}

	//	移除道具
	public void RemoveGoods (int Id)
	{
		if (myGoods.ContainsKey (Id)) {
			myGoods.Remove (Id);
		}
		// The id is also dropped from the equipped list.
		if (weaponOnlyID.Contains (Id)) {
			weaponOnlyID.Remove (Id);
		}
		InitDGoods (myGoods);
	}

	/// <summary>
	/// 移除道具
	/// </summary>
	public void RemoveGood (int id, int num)
	{
		if (myGoods.ContainsKey (id)) {
			// The new count is stored as given; only exactly 0 removes the entry.
			myGoods [id].num = num;
			if (num == 0) {
				myGoods.Remove (id);
			}
		}
		InitDGoods (myGoods);
	}

	/// <summary>
	/// 传说之蛋
	/// </summary>
	public bool HaveEgg ()
	{
		// Only items of type above 9 are counted in dGoods, so an item with gid 9000 and a lower
		// type does not count here.
		if (dGoods.ContainsKey (9000)) {
			return true;
		}
		return false;
	}

	public void InitEquipId (User user)
	{
		// Appends without clearing, so calling it twice lists each equipped id twice.
		for (int i = 0; i < user.items.Count; i++) {
			if (user.items [i].pos != 0) {
				weaponOnlyID.Add (user.items [i].id);
			}
		}
	}

	/// <summary>
	/// 设置裝備
	/// </summary>
	public void SetEquipId (List<int> Id)
	{
		// Stores the caller's list itself.
		weaponOnlyID = Id;
	}

	public void SetEquipPos (int id, int pos)
	{
		if (myGoods.ContainsKey (id)) {
			myGoods [id].pos = pos;
		}
	}

	public void SetEquipIntensify (int id, string level)
	{
		if (myGoods.ContainsKey (id)) {
			myGoods [id].intensify = level;
		}
	}

	/// <summary>
	/// 获取身体部分num
	/// </summary>
	public int GetBodyNum ()
	{
		// Body type 3 gives 2 and every other type gives 1.
		if (currentBodyType == 3) {
			return 2;
		}
		return 1;
	}

	public void SetBodyNum (int id)
	{
		currentBodyType = id;
	}


	/// <summary>
	/// 判断自己在房间中的身份
	/// </summary>
	/// <returns><c>true</c> 自己是房主 <c>false</c> 自己在房间中是普通玩家。</returns>
	public bool IsHost (Room room)
	{
		if (user.id == room.uid) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 刷新装备列表
	/// </summary>
	public void RefreshWeaponList (Dictionary<string,int> data)
	{
		weaponOnlyID.Clear ();
		// Only the values are kept, in the dictionary's enumeration order.
		foreach (int id in data.Values) {
			weaponOnlyID.Add (id);
		}
	}

	/// <summary>
	/// 得到翅膀名称
	/// </summary>
	public string GetWingsName (int id)
	{
		if (id == 1701) {
			return "3";
		} else if (id == 1702) {
			return "2";
		} else if (id == 1703) {
			return "1";
		} else if (id == 1704) {
			return "9";
		} else if (id == 1601) {
			return "5";
		} else if (id == 1602) {
			return "4";
		} else if (id == 1653) {
			return "8";
		}
		// Any id not listed gets "1", the same as 1703.
		return "1";
	}

	#region 组队

	/// <summary>
	/// 初始化房间成员数据
	/// </summary>
	public void InitRoleInfoList (List<WarUser> user)
	{
		roleInfoList.Clear ();
		foreach (WarUser war in user) {
			// The first entry wins when a uid appears twice.
			if (!roleInfoList.ContainsKey (war.uid)) {
				roleInfoList.Add (war.uid, war);
			}
		}
	}

	/// <summary>
	/// 添加用户信息到战斗列表
	/// </summary>
	public void AddRoleInfo (WarUser war)
	{
		if (!roleInfoList.ContainsKey (war.uid)) {
			roleInfoList.Add (war.uid, war);
		} else {
			Debuger.Log ("重复添加id：" + war.uid);
		}
	}

	#endregion

	/// <summary>
	/// 初始化技能信息
	/// </summary>
	public void InitSkillMsg (User myUser)
	{
		skilldots = myUser.skilldots;
		// skill and usedSkills take the server lists by reference.
		skill = myUser.jskills;
		usedSkills = myUser.skills;
		int s = 0;
		// Every nonzero level is set to 0, and s counts how many were reset.
		for (int i = 0; i < usedSkills.Count; i++) {
			int ii = i;
			if (usedSkills [ii].level != 0) {
				s++;
				usedSkills [ii].level = 0;
			}
		}
		// When any level was reset, the code sends MsgBase(12044) through SendMsg and sets
		// skilldots to 1.
		if (s > 0) {
			//重置玩家技能
			SendMsg (new MsgBase (12044));
			skilldots = 1;
		}

		// Every nonzero level was just zeroed, so LearnedSkill() returns an empty list here and
		// LearnSkill ends up empty.
		InitSkillLearnPos (LearnedSkill ());
	}

	/// <summary>
	/// 刷新技能
	/// </summary>
	public void RefreshSkill (List<int> skills)
	{
		skill = skills;
	}

	/// <summary>
	/// 添加技能解锁
	/// </summary>
	public void AddUnlockedSkill (int id)
	{
		// The id is added to skill only once, but usedSkills gets a new level-0 entry on every
		// call.
		if (!skill.Contains (id)) {
			skill.Add (id);
		}
		Skill sk = new Skill ();
		sk.id = id;
		sk.level = 0;
		sk.nowqh = 0;
		sk.qh1 = 0;
		sk.qh2 = 0;
		sk.qh3 = 0;
		sk.qh4 = 0;

		usedSkills.Add (sk);
	}

	/// <summary>
	/// 技能升级或强化
	/// </summary>
	public void SkillLevelUpOrIntensify (Skill skill)
	{
		// An entry with the same id is removed and the new object is added at the end, so the
		// count stays the same; 538 adds it when no id matched.
		for (int i = 0; i < usedSkills.Count; i++) {
			int j = i;
			if (usedSkills [j].id == skill.id) {
				usedSkills.Remove (usedSkills [j]);
				usedSkills.Add (skill);
			}
		}
		if (!usedSkills.Contains (skill)) {
			usedSkills.Add (skill);
		}

		// Slots are updated before LearnSkill is rebuilt from their values.
		RefreshLearnSkillPos ();
		SetLearnSkillPos ();
	}

	/// <summary>
	/// 刷新技能点
	/// </summary>
	public void RefreshSkillDots (int num)
	{
		skilldots = num;
	}


	/// <summary>
	/// 技能重置
	/// </summary>
	public void SkillReset (List<Skill> newSkill)
	{
		// Levels are zeroed in place and the learned lists are cleared; skilldots is left
		// unchanged.
		for (int i = 0; i < usedSkills.Count; i++) {
			int j = i;
			if (usedSkills [j].level != 0) {
				usedSkills [j].level = 0;
			}
		}
		LearnSkill.Clear ();
		LearnSkillPos.Clear ();
	}

	/// <summary>
	/// 添加体型
	/// </summary>
	public void AddBodyType (int type)
	{
		if (!bodyTypes.Contains (type)) {
			bodyTypes.Add (type);
		}
	}

	/// <summary>
	/// 刷新技能点等级经验
	/// </summary>
	public void RefreshSkillDotsLevelExp (int level, int dots, int exp)
	{
		user.exp = exp;
		user.level = level;
		skilldots = dots;
	}
		
	public List<int> LearnedSkill ()
	{
		// Returns a new list of the ids with a nonzero level, in usedSkills order.
		List<int> _ld = new List<int> ();
		for (int i = 0; i < usedSkills.Count; i++) {
			int ii = i;
			if (usedSkills [ii].level != 0) {
				_ld.Add (usedSkills [ii].id);
			}
		}
		return _ld;
	}

	/// <summary>
	/// 技能点放置的位置
	/// </summary>
	public void InitSkillLearnPos (List<int> skills)
	{
		// Keys run from 0 to n-1; LearnSkillPos is not cleared, so an existing key makes Add
		// throw.
		for (int i = 0; i < skills.Count; i++) {
			int ii = i;
			LearnSkillPos.Add (ii, skills [ii]);
		}
		LearnSkill = LearnedSkill ();
	}

	/// <summary>
	/// 技能学习或升级刷新技能位置
	/// </summary>
	public void RefreshLearnSkillPos ()
	{
		// Works only when the slot count and learned count differ; with slots {0:5, 1:7} and
		// learned [5,7,9], id 9 is added under key 3.
		if (LearnSkillPos.Count != LearnedSkill ().Count) {
			for (int i = 0; i < LearnedSkill ().Count; i++) {
				int ii = i;
				if (!LearnSkillPos.ContainsValue (LearnedSkill () [ii])) {
					LearnSkillPos.Add (LearnedSkill ().Count, LearnedSkill () [ii]);
				}
			}
		}
	}

	/// <summary>
	/// 获取剩余点数是否不足，不够的话显示剩余点数
	/// </summary>
	public void IsSurplusDots (int level)
	{
		// Sums every level from 1 up; with level 10 and skill levels 3 and 4, skilldots becomes 3,
		// and it is unchanged when the sum reaches level.
		int SkillStarNum = 0;
		for (int i = 0; i < usedSkills.Count; i++) {
			int ii = i;
			if (usedSkills [ii].level >= 1) {
				SkillStarNum += usedSkills [ii].level;
			}
		}
		if (SkillStarNum < level) {
			skilldots = (level - SkillStarNum);
		}
	}


	/// <summary>
	/// LearnSkill follows the enumeration order of the slot values.
	/// </summary>
	public void SetLearnSkillPos ()
	{
		List<int> _ld = new List<int> ();
		foreach (int _d in LearnSkillPos.Values) {
			_ld.Add (_d);
		}
		LearnSkill = _ld;
	}

	private void ChangeLearnSkillPos (int skill1, int skill2)
	{
	}

	private void ClearLearnSkillPos ()
	{
		LearnSkillPos.Clear ();
	}

	/// <summary>
	/// 根据装备改变技能数值
	/// </summary>
	public void JudgeItemsInSkill (SlgSkillSheet slg, List<Item> items, List<Equip> surItems)
	{
		/*
		 *item没有changeSkill则changeSkill为0 即恢复原始数据
		 *判断changeSkill判断如果是all所有的技能都吃加成，否者找出编号符合的技能
		 *更改数据
		*/
		skGetValueNum.Clear ();
		// Pass 1 applies additive changes, pass 2 percentages, and pass 3 every type from 3 up,
		// each over items by gid and then active surItems by id. With CD 10, "CD=1=2" gives 12 and
		// then "CD=2=50" gives 6.
		for (int i = 0; i < items.Count; i++) {
			int ii = i;
			SetValue (items [ii].gid, slg, 1);
		}
		for (int i = 0; i < surItems.Count; i++) {
			int ii = i;
			if (surItems [ii].status != 0) {
				SetValue (surItems [ii].id, slg, 1);
			}
		}
		for (int i = 0; i < items.Count; i++) {
			int ii = i;
			SetValue (items [ii].gid, slg, 2);
		}
		for (int i = 0; i < surItems.Count; i++) {
			int ii = i;
			if (surItems [ii].status != 0) {
				SetValue (surItems [ii].id, slg, 2);
			}
		}
		for (int i = 0; i < items.Count; i++) {
			int ii = i;
			SetValue (items [ii].gid, slg, 3);
		}
		for (int i = 0; i < surItems.Count; i++) {
			int ii = i;
			if (surItems [ii].status != 0) {
				SetValue (surItems [ii].id, slg, 3);
			}
		}

	}

	private int GetPosToId (int pos)
	{
		// Returns the gid of the first item at pos, or 0 when none is there.
		foreach (GoodsItemData goods in myGoods.Values) {
			if (goods.pos == pos) {
				return goods.gid;
			}
		}
		return 0;
	}

	private void SetValue (int id, SlgSkillSheet slg, int sNum)
	{
		// 0 means no item, so nothing is read from the sheet.
		if (id == 0) {
			return;
		}
		//获取需要改变技能
		GoodsItemSheet goods = GoodsItemSheet.Get (id.ToString ());
		// ChangeSkill is "all", "0", or '|'-separated skill ids; ChangeValue holds ';'-separated
		// entries of the form name=type=value.
		string ChangeSkill = goods.ChangeSkill;
		string ChangeValue = goods.ChangeValue;
		/*
		 *如果是all所有的技能都吃加成，否者找出编号符合的技能
		*/
		if (ChangeSkill == "all") {
			string[] _value = ChangeValue.Split (';');
			for (int i = 0; i < _value.Length; i++) {
				int ii = i;
				string[] startValue = _value [ii].Split ('=');
				// For "CD=1=2", startValue is ["CD","1","2"]; an entry with no '=' throws here.
				if (int.Parse (startValue [1]) == sNum) {
					ChangeSkillValue (startValue [0], int.Parse (startValue [1]), startValue [2], slg);
				} else {
					// In pass 3, types 3, 4 and 5 all apply.
					if (sNum >= 3) {
						if (int.Parse (startValue [1]) >= 3) {
							ChangeSkillValue (startValue [0], int.Parse (startValue [1]), startValue [2], slg);
						}
					}
				}
			}
		} else {
			//判定道具字段值不等于0时再继续 0不需要更改技能值
			if (ChangeSkill == "0") {
				return;
			}
			string[] _skillId = ChangeSkill.Split ('|');
			for (int i = 0; i < _skillId.Length; i++) {
				// The entries apply only when this sheet's ID is among the listed ids, e.g.
				// "101|102" with ID 102.
				if (slg.ID == int.Parse (_skillId [i])) {
					string[] _value = ChangeValue.Split (';');
					for (int j = 0; j < _value.Length; j++) {
						int jj = j;
						string[] startValue = _value [jj].Split ('=');
						if (int.Parse (startValue [1]) == sNum) {
							ChangeSkillValue (startValue [0], int.Parse (startValue [1]), startValue [2], slg);
						} else {
							if (sNum >= 3) {
								if (int.Parse (startValue [1]) >= 3) {
									ChangeSkillValue (startValue [0], int.Parse (startValue [1]), startValue [2], slg);
								}
							}
						}
					}
				}
			}

		}	
	}

	/// <summary>
	/// 根据道具改变技能值
	/// </summary>
	/// <param name="names">字段名称</param>
	/// <param name="type">改变方式</param>
	/// <param name="value">改变参数</param>
	/// <param name="slg">技能表</param>
	public void ChangeSkillValue (string names, int type, string value, SlgSkillSheet slg)
	{
		// Numeric fields go through GetValue, while string and array fields are replaced outright
		// whatever the type; "Object" and unknown names change nothing.
		switch (names) {
		case "CD":
			slg.CD = GetValue (names, type, value, slg.CD);
			break;
		case "HPCost":
			slg.HPCost = GetValue (names, type, value, slg.HPCost);
			break;
		case "MPCost":
			slg.MPCost = GetValue (names, type, value, slg.MPCost);
			break;
		case "RangeType":
			slg.RangeType = value;
			break;
		case "Range":
			// ra and rb are the last values of the current and new ranges and are compared only
			// after an earlier replace-style write, where type 3 keeps the smaller, type 4 keeps
			// the larger and type 5 always sets.
			int ra = GetArrNum (slg.Range);
			int rb = GetStringNum (value); 
			string[] _Range = value.Split ('|');
			if (skGetValueNum.GetT (names) == 1) {
				if (type == 3) {
					if (_Range.Length == 1) {
						if (ra >= rb) {
							int[] r = { int.Parse (_Range [0])};
							slg.Range = r;
						}
					} else {
						if (ra >= rb) {
							int[] r = { int.Parse (_Range [0]), int.Parse (_Range [1])};
							slg.Range = r;
						}
					}
				} else if (type == 4) {
					if (_Range.Length == 1) {
						if (ra <= rb) {
							int[] r = { int.Parse (_Range [0])};
							slg.Range = r;
						}
					} else {
						if (ra <= rb) {
							int[] r = { int.Parse (_Range [0]), int.Parse (_Range [1])};
							slg.Range = r;
						}
					}
				} else if (type == 5) {
					if (_Range.Length == 1) {
						int[] r = { int.Parse (_Range [0])};
						slg.Range = r;

					} else {
						int[] r = { int.Parse (_Range [0]), int.Parse (_Range [1])};
						slg.Range = r;
					}
				}
				break;
			} else {
				// On a first write, Range {4,6} with "2|3" becomes {6,9} under type 1 and {6,9}
				// under type 2 with "150|150"; a single-value change leaves a single-element
				// Range.
				if (type == 1) {
					if (_Range.Length == 1) {
						int[] r = { slg.Range [0] + int.Parse (_Range [0])};
						slg.Range = r;
					} else {
						int[] r = { slg.Range [0] + int.Parse (_Range [0]), slg.Range [1] + int.Parse (_Range [1])};
						slg.Range = r;
					}

				} else if (type == 2) {
					if (_Range.Length == 1) {
						int[] r = { slg.Range [0] * int.Parse (_Range [0]) / 100};
						slg.Range = r;

					} else {
						int[] r = { slg.Range [0] * int.Parse (_Range [0]) / 100, slg.Range [1] * int.Parse (_Range [1]) / 100};
						slg.Range = r;
					}
				} else if (type == 3 || type == 4 || type == 5) {
					if (_Range.Length == 1) {
						int[] r = { int.Parse (_Range [0])};
						slg.Range = r;
					} else {
						int[] r = { int.Parse (_Range [0]), int.Parse (_Range [1])};
						slg.Range = r;
					}
				}
			}
			break;
		case "FromType":
			slg.FromType = GetValue (names, type, value, slg.FromType);
			break;
		case "From":
			string[] _From = value.Split ('|');
			// Both sides compare the product of their two values; From {2,3} gives 6 and "1|4"
			// gives 4, so type 3 sets {1,4}.
			int f1 = int.Parse (_From [0]) * int.Parse (_From [1]);
			int f2 = slg.From [0] * slg.From [1];
			if (skGetValueNum.GetT (names) == 1) {
				if (type == 3) {
					if (f2 >= f1) {
						int[] r = { int.Parse (_From [0]), int.Parse (_From [1])};
						slg.From = r;
					}
				} else if (type == 4) {
					if (f2 <= f1) {
						int[] r = { int.Parse (_From [0]), int.Parse (_From [1])};
						slg.From = r;
					}
				} else if (type == 5) {
					int[] r = { int.Parse (_From [0]), int.Parse (_From [1])};
					slg.From = r;
				}
				break;
			} else {
				if (type == 1) {
					int[] r = { slg.From [0] + int.Parse (_From [0]), slg.From [1] + int.Parse (_From [1])};
					slg.From = r;
				} else if (type == 2) {
					int[] r = { slg.From [0] * int.Parse (_From [0]) / 100, slg.From [1] * int.Parse (_From [1]) / 100};
					slg.From = r;
				} else if (type == 3 || type == 4 || type == 5) {
					int[] r = { int.Parse (_From [0]), int.Parse (_From [1])};
					slg.From = r;
				}
			}
			break;
		case "FromCen":
			// These fields are stored as strings and must parse as integers before GetValue.
			slg.FromCen = GetValue (names, type, value, int.Parse (slg.FromCen)).ToString ();
			break;
		case "AtkMove":
			slg.AtkMove = GetValue (names, type, value, int.Parse (slg.AtkMove)).ToString ();
			break;
		case "HitStiff":
			slg.HitStiff = GetValue (names, type, value, slg.HitStiff);
			break;
		case "HitMove":
			slg.HitMove = GetValue (names, type, value, int.Parse (slg.HitMove)).ToString ();
			break;
		case "Barrier":
			slg.Barrier = value;
			break;
		case "PAtk":
			slg.PAtk = GetValue (names, type, value, slg.PAtk);
			break;
		case "MAtk":
			slg.MAtk = GetValue (names, type, value, slg.MAtk);
			break;
		case "RecHP":
			slg.RecHP = GetValue (names, type, value, slg.RecHP);
			break;
		case "RecMP":
			slg.RecMP = GetValue (names, type, value, slg.RecMP);
			break;
		case "BUFF":
			string[] _BUFF = value.Split ('|');
			slg.BUFF = _BUFF;
			break;
		case "BUFFSelf":
			string[] _BUFFSelf = (value).Split ('|');
			slg.BUFFSelf = _BUFFSelf;
			break;
		case "Object":
			break;
		case "WarmUp":
			slg.WarmUp = GetValue (names, type, value, slg.WarmUp);
			break;
		case "End":
			slg.End = GetValue (names, type, value, slg.End);
			break;
		case "Act":
			slg.Act = value;
			break;
		case "CoBG":
			slg.CoBG = GetValue (names, type, value, slg.CoBG);
			break;
		case "EW":
			slg.EW = value;
			break;
		case "CoTimes":
			slg.CoTimes = GetValue (names, type, value, slg.CoTimes);
			break;
		case "CoInterval":
			slg.CoInterval = GetValue (names, type, value, slg.CoInterval);
			break;
		case "TrackEF":
			slg.TrackEF = value;
			break;
		case "TrackEFHigh":
			slg.TrackEFHigh = GetValue (names, type, value, slg.TrackEFHigh);
			break;
		case "WarmUpEF":
			slg.WarmUpEF = value;
			break;
		case "CoEF":
			slg.CoEF = value;
			break;
		case "HitEF":
			slg.HitEF = value;
			break;
		case "WarmUpSD":
			slg.WarmUpSD = value;
			break;
		case "TrackSD":
			slg.TrackSD = value;
			break;
		case "CoSD":
			slg.CoSD = value;
			break;
		case "HitSD":
			slg.HitSD = value;
			break;
		default:
			break;
		}
		// Is recorded after writing, so the first replace-style change for a field always sets the
		// value outright.
		if (type >= 3) {
			skGetValueNum.AddTemp (names, 1);
		}
	}

	private int GetArrNum (int[] values)
	{
		// Returns the last element of a one- or two-element array, otherwise 0.
		if (values.Length == 1) {
			return values [0];
		} else if (values.Length == 2) {
			return values [1];
		}
		return 0;
	}

	private int GetStringNum (string values)
	{
		// Parts after the second are ignored.
		string[] _array = values.Split ('|');
		if (_array.Length == 1) {
			return int.Parse (_array [0]);
		} else {
			return int.Parse (_array [1]);
		}
	}

	private int GetValue (string names, int type, string value, float revals)
	{
		// int fields come in as float so that type 2 can keep the fraction until rounding.
		float re = revals;
		// Type 1 adds, type 2 scales by a percent, types 3 and 4 replace on the first write and
		// then keep the smaller or larger value, type 5 replaces, and any other type leaves the
		// value as it is.
		if (type == 1) {
			re += int.Parse (value);
		} else if (type == 2) {
			re *= float.Parse (value) / 100;
		}  else if (type == 3) {
			if (skGetValueNum.GetT (names) == 1) {
				if (re >= int.Parse (value)) {
					re = int.Parse (value);
				}	
			} else {
				re = int.Parse (value);
			}
		}  else if (type == 4) {
			if (skGetValueNum.GetT (names) == 1) {
				if (re <= int.Parse (value)) {
					re = int.Parse (value);
				}	
			} else {
				re = int.Parse (value);
			}
		}  else if (type == 5) {
			re = int.Parse (value);
		}
		// CD 10 with "85" under type 2 gives 8.5, which rounds to 8.
		return GetTargetInt (re);
	}

	private int GetTargetInt (float num)
	{
		// Truncates toward zero and rounds up only when the fraction is above 0.5, so 8.5 gives 8,
		// 8.6 gives 9, and -2.7 gives -2.
		int re = (int)num;
		if ((num - re) > 0.5f) {
			return re + 1;
		} else {
			return re;
		}
	}

	#region init achievement

	/// <summary>
	/// 荣誉
	/// </summary>
	/// <param name="ach">Ac.</param>
	/// <param name="dot">武器熟练点</param>
	public void InitAchievement (List<Cj> ach, int dot)
	{
		// Stores the caller's list itself.
		achievements = ach;
		achieveDots = dot;
	}

	public void SetAchievement (List<Cj> ach, int dot)
	{
		achieveDots = dot;
		for (int i = 0; i < achievements.Count; i++) {
			int ii = i;
			for (int j = 0; j < ach.Count; j++) {
				int jj = j;
				if (achievements [ii].id == ach [jj].id) {
					// Matched entries are replaced in place, so every held entry is visited once.
					achievements [ii] = ach [jj];
				}
			}
		}
		// The ids are taken once before appending, so two incoming entries that share a new id are
		// both appended.
		List<int> _Aid = new List<int> ();
		for (int i = 0; i < achievements.Count; i++) {
			_Aid.Add (achievements [i].id);
		}
		for (int i = 0; i < ach.Count; i++) {
			if (!_Aid.Contains (ach [i].id)) {
				achievements.Add (ach [i]);
			}
		}
	}

	#endregion
}
