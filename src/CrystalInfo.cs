/*
 * Holds a crystal's battle data (id, hp, team, state code, coordinates), built from a protobuf Sj
 * record. The Hp and Team setters are not plain stores. Each one broadcasts through MsgCenter, and
 * an hp drop also queues an animated health bar on the crystal's RoleBase. The order of the
 * assignments in the constructor therefore decides which messages are sent.
 */
using UnityEngine;

public class CrystalInfo
{
    private int id;//寶石ID
    private int hp;//生命值
    private int team;//隊伍
    private int state;//所處狀態
    private string[] currentKey;//存儲所處坐標
    private int maxHp;

    public CrystalInfo(protobuf.Sj sj)
    {
        id = sj.id;
        // maxHp is set before Team and Hp, since the ratios they broadcast divide by it.
        maxHp = 400;
        // Team is assigned before Hp while team is still 0, so the Team setter works out a state
        // from starting team 0. Because hp is also still 0, the Hp setter treats any positive
        // server hp as a gain.
        Team = sj.status;
        Hp = sj.hp;
    }

    public int Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }
    public int Hp
    {
        get
        {
            return hp;
        }
        set
        {
            // The crystal's RoleBase is looked up by the id as a string. If it is missing, no text
            // or animation is shown, but the field and the ratio message still update.
            RoleBase crystal = BattleManager.Instance.crystal.GetT(id.ToString());
            if (hp > value)
            {
                // On a decrease, a SubHp text is shown and an animation is queued that lowers the
                // bar in 25 steps, 0.02 apart. Example: hp 400 to 300 gives density 100 and
                // expFrame 4, so each step sends message 2031 with (current - 4)/400, ending at
                // 0.75.
                int density = hp - value;
                if (crystal != null)
                {
                    TextHpMpValue mp = new TextHpMpValue();
                    mp.num = density;
                    mp.type = TextType.SubHp;
                    BattleManager.Instance.ProcessMenu(SlgBattleState.CrystalHpText, crystal, mp, false);

                    int count = 25;
                    float expFrame = (float)density / (float)count;
                    // The old hp and maxHp are copied into locals before hp is overwritten below,
                    // so the queued animation starts from the previous value.
                    float currentHP = hp;
                    float currentMaxHp = maxHp;
                    crystal.hpAdd.AddRoleQueue(() =>
                    {
                        crystal.gameObject.AddComponent<SetInterval>().StartFunCount(0, count, 0.02f, () =>
                       {
                           currentHP -= expFrame;
                           MsgCenter.Instance.SendToMsg(new MsgBaseObject(2031, id, currentHP / currentMaxHp));
                       },
                       () =>
                       {
                           // Setting IsQue back to true when the animation ends reopens the queue
                           // gate, so the next DeplayQueue call can start the following entry.
                           crystal.hpAdd.IsQue = true;
                       });
                        
                    });
                   
                }
            }
            // A gain only shows AddHp text and has no animation. An equal value shows nothing.
            if (hp < value)
            {
                int density = value - hp;
                if (crystal != null)
                {
                    TextHpMpValue mp = new TextHpMpValue();
                    mp.num = density;
                    mp.type = TextType.AddHp;
                    BattleManager.Instance.ProcessMenu(SlgBattleState.CrystalHpText, crystal, mp, false);
                }
            }
            
            hp = value;


            // The hp ratio is broadcast on every assignment, even when the value is unchanged.
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgDefine.CrystalHpMsg, id, (float)hp/(float)maxHp));
        }
    }
    public int Team
    {
        get
        {
            return team;
        }
        set
        {
            //0.无人  1.红方  2.蓝方  3.中立
            if(team == 0 && value == 1)
            {
                State = 0;
            }
                
            if (team == 0 && value == 2)
                State = 1;
            if (team == 1 && value == 2)
                State = 2;
            if (team == 2 && value == 1)
                State = 3;
            if (team == 0 && value == 0)
                State = 4;
            if (team == 2 && value == 2)
                State = 5;
            if (team == 1 && value == 1)
                State = 6;

             
            team = value;

            // The state and the new team are sent after the field is updated, and the hp ratio is
            // sent again after them.
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgDefine.CrystalMsg, id,state,team));


            MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgDefine.CrystalHpMsg, id, (float)hp / (float)maxHp));
        }
    }
    public int State
    {
        get
        {
            return state;
        }
        set
        {
            state = value;
        }
    }

    public string[] CurrentKey
    {
        get
        {
            return currentKey;
        }
        set
        {
            currentKey = value;
        }
    }

    public int MaxHp
    {
        get
        {
            return maxHp;
        }
        set
        {
            maxHp = value;
        }
    }
}
