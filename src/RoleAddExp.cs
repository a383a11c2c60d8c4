/*
 * Animates a role's experience bar when the server reports a new total. ProcessEvent splits the
 * gain into one queued segment per level crossed, plus one for the remainder. Each segment fills
 * the bar in ticks through SLG fill messages. The final level and in-level experience are written
 * immediately, before any segment plays. GetCurrentLvMaxExp supplies each level's requirement.
 */
using protobuf;
using UnityEngine;

public class RoleAddExp : BattleTree
{
    const float expTime = 2f;
    public RoleAddExp(string name) : base(name)
    {

    }


    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        int allExp = (int)data;//当前总经验
        // The stored total is replaced at once, so repeating the same total gives addExp 0.
        int addExp = allExp - roleBase.RoleAllExp;
        roleBase.RoleAllExp = allExp;

        float currentExp = roleBase.CurrentLvExp;//当前经验
        int currentLv = roleBase.ExpLv;
        int frame = 100;

        // Example: requirement 200, currentExp 150 and addExp 120 give yu 50 and 25 ticks of 2.
        // The next level then starts at 0 with 70 left, and if it needs 300 the tail block plays
        // 23 ticks of 3.
        while (currentExp + addExp >= GetCurrentLvMaxExp(currentLv, BattleManager.mapType))
        {
            int maxCurrentExp = GetCurrentLvMaxExp(currentLv, BattleManager.mapType);
            int yu = maxCurrentExp - (int)currentExp;
            // These locals are declared inside the loop so each queued closure keeps its own start
            // value, step and count, even though currentExp and currentLv move on before the
            // closure runs.
            float tempExp = currentExp;
            float expFrame = (float)maxCurrentExp / (float)frame;
            int count = (int)(yu / expFrame);
            // A gap smaller than one tick becomes a single tick that covers the whole gap.
            if (count == 0)
            {
                count = 1;
                expFrame = yu;
            }
            roleBase.expAdd.AddRoleQueue(() =>
            {
                // Fill values are scaled so that a full level maps to 0.77.
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SlgMsg.SET_FILLAMOUNT_EXP_RIGHT, (float)0.77f));

                roleBase.gameObject.AddComponent<SetInterval>().StartFunCount(0, count, 0.02f, () =>
                {
                    tempExp += expFrame;
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SlgMsg.SET_FILLAMOUNT_EXP_LEFT, (float)tempExp / maxCurrentExp * 0.77f));
                }, () =>
                {
                    // Closing a level-up segment zeroes both bars, so the next segment starts from
                    // an empty bar.
                    roleBase.expAdd.IsQue = true;
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SlgMsg.SET_FILLAMOUNT_EXP_LEFT, (float)0));
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SlgMsg.SET_FILLAMOUNT_EXP_RIGHT, (float)0));
                });
            });
            currentExp = 0;
            ++currentLv;
            addExp -= yu;

        }
        if (addExp > 0)
        {
            float tempCurrentExp = currentExp;
            float maxCurrentExpT = GetCurrentLvMaxExp(currentLv, BattleManager.mapType);
            float expFrame = maxCurrentExpT / frame;
            int count = (int)(addExp / expFrame);
            if (count == 0)
            {
                count = 1;
                expFrame = addExp;
            }
            roleBase.expAdd.AddRoleQueue(() =>
            {
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SlgMsg.SET_FILLAMOUNT_EXP_RIGHT, (float)(tempCurrentExp + addExp) / maxCurrentExpT * 0.77f));

                roleBase.gameObject.AddComponent<SetInterval>().StartFunCount(0, count, 0.02f, () =>
                {
                    tempCurrentExp += expFrame;
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SlgMsg.SET_FILLAMOUNT_EXP_LEFT, (float)tempCurrentExp / maxCurrentExpT * 0.77f));
                }, () =>
                {
                    roleBase.expAdd.IsQue = true;
                });
            });
        }
        roleBase.ExpLv = currentLv;
        roleBase.CurrentLvExp = (int)currentExp + addExp;
    }

    public override void Display(int depth)
    {
    }

    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
    }

    /// <summary>
    /// The tables hold cumulative thresholds, so a level's requirement is its value minus the
    /// previous level's, and level 1 uses its own value. Example: 300 at level 2 and 700 at level 3
    /// give 400 for level 3. BeingSingle maps read LvUpExp2 and other maps read LvUpExp. A level
    /// with no row returns 99999.
    /// </summary>
    int GetCurrentLvMaxExp(int expLv, MapType type)
    {
        if (type == MapType.BeingSingle)
        {
            SlgLvSheet sheet = SlgLvSheet.Get(expLv);
            if (sheet != null)
            {
                if (sheet.Lv == 1)
                    return sheet.LvUpExp2;
                SlgLvSheet lastSheet = SlgLvSheet.Get(expLv - 1);
                return sheet.LvUpExp2 - lastSheet.LvUpExp2;
            }
        }
        else
        {
            SlgLvSheet sheet = SlgLvSheet.Get(expLv);
            if (sheet != null)
            {
                if (sheet.Lv == 1)
                    return sheet.LvUpExp;
                SlgLvSheet lastSheet = SlgLvSheet.Get(expLv - 1);
                return sheet.LvUpExp - lastSheet.LvUpExp;
            }
        }
        return 99999;
    }

    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {
    }
}
