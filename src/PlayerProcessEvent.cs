/*
 * Applies server notifications about the local player to the shared PlayerManager state.
 * ProcessEvent switches on the message id and casts the message to MsgBaseObject. It then unboxes
 * or casts the data slot (and for some ids data1) to the type that id carries, and forwards the
 * values to one PlayerManager.Instance method. Apart from the msgIds array, this class keeps no
 * state. Start fills msgIds and passes it to RegistSelf, and OnDestroy hands the same array to
 * UnRegistSelf, so the id list and the switch cases must be kept in step.
 */
using UnityEngine;

/// <summary>
/// msgIds, RegistSelf and UnRegistSelf are not declared here, so they are inherited through
/// PlayerBase. ProcessEvent overrides the base handler, and PlayerManager receives every value this
/// class reads.
/// </summary>
public class PlayerProcessEvent : PlayerBase
{
    public PlayerProcessEvent()
    {

    }

    /// <summary>
    /// Every case assumes msg is a MsgBaseObject and that its slots hold exactly the type cast
    /// here. Unboxing a boxed value of another type, for example a long where an int is read,
    /// throws InvalidCastException. Unboxing a null slot to int throws NullReferenceException,
    /// while a null reference-type payload is passed on to PlayerManager as null. An id with no
    /// case leaves the switch without any call.
    /// </summary>
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            // This case carries the whole protobuf.User. Ids 16007, 16008 and 16014 also carry a
            // protobuf.User but hand it to InitGoods, InitEquipId and InitSkillMsg, so the same
            // payload type feeds four different initialisers depending only on the id.
            case 16000:             // 用户个人信息
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    protobuf.User user = (protobuf.User)_receiveMsg.data;
                    PlayerManager.Instance.InitUserMsg(user);
                    break;
                }

            case 16002:             // 个人通知：刷新个人钻石
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    // The unboxed int is forwarded unchanged to RefreshDiamo. The wood, stone,
                    // drill and cash cases below follow the same unbox-and-forward shape, each
                    // with its own PlayerManager method.
                    int diamo = (int)_receiveMsg.data;
                    PlayerManager.Instance.RefreshDiamo(diamo);
                    break;
                }

            case 16004:             // 个人通知：刷新个人木头
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    int wood = (int)_receiveMsg.data;
                    PlayerManager.Instance.RefreshWood(wood);
                    break;
                }

            case 16005:             // 个人通知：刷新个人石头
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    int stone = (int)_receiveMsg.data;
                    PlayerManager.Instance.RefreshStone(stone);
                    break;
                }

            case 16006:             // 个人通知：刷新个人钻头
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    int drill = (int)_receiveMsg.data;
                    // The drill value goes to RefreshMaterial rather than to a method named after
                    // drills, so any change to how this count is applied belongs in
                    // RefreshMaterial.
                    PlayerManager.Instance.RefreshMaterial(drill);
                    break;
                }

            case 16003:             // 个人通知：刷新个人执照
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    // Unlike the neighbouring refresh cases, which unbox an int, 16003 carries a
                    // protobuf.DayTask object that is cast and passed as a whole.
                    protobuf.DayTask dayTask = (protobuf.DayTask)_receiveMsg.data;
                    PlayerManager.Instance.RefreshDayTask(dayTask);
                    break;
                }

            case 16001:             // 个人通知：刷新个人点数
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    int cash = (int)_receiveMsg.data;
                    PlayerManager.Instance.RefreshCash(cash);
                    break;
                }

            // 装备物品
            case 16007:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    protobuf.User msgs = (protobuf.User)_receiveMsg.data;
                    PlayerManager.Instance.InitGoods(msgs);
                    break;
                }

            // 通知仓库添加新物品
            case 16009:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    protobuf.Item item = (protobuf.Item)_receiveMsg.data;
                    PlayerManager.Instance.AddGoods(item);
                    break;
                }

            // 通知仓库物品信息更换
            case 16010:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    protobuf.Item item = (protobuf.Item)_receiveMsg.data;
                    PlayerManager.Instance.ChangeGoods(item);
                    break;
                }

            // 武器商店建立武器表
            case 16011:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    // The payload must already be a Dictionary<string, int> instance. The cast
                    // does not convert other map or collection types, so the sender has to build
                    // exactly this type or the cast throws.
                    System.Collections.Generic.Dictionary<string, int> weaponDict = (System.Collections.Generic.Dictionary<string, int>)_receiveMsg.data;
                    PlayerManager.Instance.RefreshWeaponList(weaponDict);
                    break;
                }

            // 得到角色基础信息表
            case 16012:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    // The cast requires a List<protobuf.WarUser>. Any other list type, or an array
                    // of WarUser, throws InvalidCastException here.
                    System.Collections.Generic.List<protobuf.WarUser> warUserList = (System.Collections.Generic.List<protobuf.WarUser>)_receiveMsg.data;
                    PlayerManager.Instance.InitRoleInfoList(warUserList);
                    break;
                }

            // 通知仓库批量移除new item
            case 16013:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    // The int read into isWear is the only argument RemoveGoods gets for this bulk
                    // removal. RemoveGoods is a different method from RemoveGood, which is used by
                    // 16022.
                    int isWear = (int)_receiveMsg.data;
                    PlayerManager.Instance.RemoveGoods(isWear);
                    break;
                }

            // 通知玩家技能树
            case 16014:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    protobuf.User msgs = (protobuf.User)_receiveMsg.data;
                    PlayerManager.Instance.InitSkillMsg(msgs);
                    break;
                }

            // 通知技能树刷新
            case 16015:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    // The list of skill ids is passed whole to RefreshSkill. The single-skill
                    // unlock in 16019 goes to AddUnlockedSkill instead.
                    System.Collections.Generic.List<int> unlockSkillList = (System.Collections.Generic.List<int>)_receiveMsg.data;
                    PlayerManager.Instance.RefreshSkill(unlockSkillList);
                    break;
                }

            // 通知设置玩家装备状态
            case 16008:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    protobuf.User msgs = (protobuf.User)_receiveMsg.data;
                    PlayerManager.Instance.InitEquipId(msgs);
                    break;
                }

            // 穿多件装备
            case 16017:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    System.Collections.Generic.List<int> ids = (System.Collections.Generic.List<int>)_receiveMsg.data;
                    PlayerManager.Instance.SetEquipId(ids);
                    break;
                }

            // 通知设置玩家装备状态
            case 16016:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    // The data slot holds the id being put on and data1 the id being taken off.
                    // SetEquipPos receives them in that order, and 16027 reuses it with 0 as the
                    // second value.
                    int id = (int)_receiveMsg.data;            // 换上装备id
                    int wearId = (int)_receiveMsg.data1;       // 换下装备id
                    PlayerManager.Instance.SetEquipPos(id, wearId);
                    break;
                }

            // 通知获取玩家装备拓展属性
            case 16018:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    int id = (int)_receiveMsg.data;
                    // Here data1 must be a boxed string, not an int as in 16016. A caller that
                    // reuses the 16016 argument layout fails at this cast.
                    string xy = (string)_receiveMsg.data1;
                    PlayerManager.Instance.SetEquipIntensify(id, xy);
                    break;
                }

            // 通知玩家解锁新技能
            case 16019:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    int skillId = (int)_receiveMsg.data;
                    PlayerManager.Instance.AddUnlockedSkill(skillId);
                    break;
                }

            // 通知主技能等级强化变更
            case 16020:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    protobuf.Skill skill = (protobuf.Skill)_receiveMsg.data;
                    PlayerManager.Instance.SkillLevelUpOrIntensify(skill);
                    break;
                }

            // 通知玩家剩余技能点
            case 16021:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    int skillZhuCostDots = (int)_receiveMsg.data;
                    PlayerManager.Instance.RefreshSkillDots(skillZhuCostDots);
                    break;
                }

            // 通知玩家添加或者移除物品
            case 16022:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    int goodId = (int)_receiveMsg.data;
                    // The item id comes from data and a type value from data1. Both go to
                    // RemoveGood (singular), not to the RemoveGoods method used for 16013.
                    int type = (int)_receiveMsg.data1;
                    PlayerManager.Instance.RemoveGood(goodId, type);
                    break;
                }

            // 通知玩家技能重置
            case 16023:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    System.Collections.Generic.List<protobuf.Skill> skillRemain = (System.Collections.Generic.List<protobuf.Skill>)_receiveMsg.data;
                    PlayerManager.Instance.SkillReset(skillRemain);
                    break;
                }

            // 通知玩家角色性别
            case 16024:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    int body = (int)_receiveMsg.data;
                    PlayerManager.Instance.AddBodyType(body);
                    break;
                }

            // 初始化玩家成就
            case 16025:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    System.Collections.Generic.List<protobuf.Cj> achList = (System.Collections.Generic.List<protobuf.Cj>)_receiveMsg.data;
                    // Both achievement cases read a List<protobuf.Cj> from data and an int from
                    // data1. 16025 passes them to InitAchievement and 16026 to SetAchievement.
                    int achievement = (int)_receiveMsg.data1;
                    PlayerManager.Instance.InitAchievement(achList, achievement);
                    break;
                }

            // 通知刷新玩家成就
            case 16026:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    System.Collections.Generic.List<protobuf.Cj> achList = (System.Collections.Generic.List<protobuf.Cj>)_receiveMsg.data;
                    int achievement = (int)_receiveMsg.data1;
                    PlayerManager.Instance.SetAchievement(achList, achievement);
                    break;
                }

            // 卸下的装备：位置清零 (NotifyEvents.ClientRequestItemDelete)
            case 16027:
                {
                    MsgBaseObject _receiveMsg = (MsgBaseObject)msg;
                    int id = (int)_receiveMsg.data;
                    // Only data is read for 16027, and data1 is ignored. The literal 0 takes the
                    // place of the taken-off id that 16016 supplies.
                    PlayerManager.Instance.SetEquipPos(id, 0);
                    break;
                }

        }

    }

    void Start()
    {
        // The array holds 28 ids, one for each case in ProcessEvent and no others. Its order
        // differs from the case order, which does not affect the switch. All values lie in 16000
        // to 16027 and fit in ushort.
        msgIds = new ushort[]{
            //个人
            16000,16001,16002,16004,16005,16006,16003,16007,16009,16010,16011,16012,16013,16014,16015,16008,16016,16017,16018,16019,
            16020,16021,16023,16022,16024,16025,16026,16027
        };

        // This is the point at which the id list is handed over. Within this class, msgIds stays
        // null until Start has run.
        RegistSelf(this, msgIds);
    }

    void OnDestroy()
    {
        // In this class msgIds is assigned only in Start. If the object is destroyed before Start
        // ran, this check skips UnRegistSelf instead of passing it a null array.
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }


}
