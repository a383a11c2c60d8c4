/*
 * Shows a floating number over a role for heal, damage and critical events. ProcessEvent reads the
 * amount and kind from its data, then sends an Slg-group message carrying a callback. Whoever
 * handles that message hands the callback a text GameObject, which the callback colours, fills in,
 * places on the role, animates and, after a fixed delay, hides again. The three branches differ
 * only in gradient colour and animator controller name.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrystalHpText : BattleTree
{
    /// <summary>
    /// Seconds each number stays animated before its Animator is removed and its object
    /// deactivated.
    /// </summary>
    float time = 0.7333f;
    public CrystalHpText(string name)
        : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        // This is a direct cast, so data must be a TextHpMpValue. TextType values other than the
        // three handled below display nothing.
        TextHpMpValue temp = (TextHpMpValue)data;
        switch (temp.type)
        {
            case TextType.AddHp:
                // The callback captures roleBase and temp, so the position and number are read
                // whenever the handler invokes it, not when the message is sent.
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgGrup.Slg, null, null, null, new ActionGO((text) =>
                {
                    text.GetComponentInChildren<Gradient>().bottomColor = Color.green;
                    text.GetComponentInChildren<Text>().text = temp.num.ToString();
                    text.gameObject.transform.position = roleBase.transform.position;

                    // A fresh Animator is added on every display. Destroying it in the delayed
                    // callback keeps Animator components from piling up if the same text object is
                    // shown again.
                    Animator PlayAnimator = text.GetComponentInChildren<Text>().gameObject.AddComponent<Animator>();
                    PlayAnimator.runtimeAnimatorController = AnimationManager.Instance.GetController("Hp_Left");
                    PlayAnimator.enabled = true;

                    // After time seconds the Animator is destroyed and the object is deactivated
                    // rather than destroyed.
                    text.AddComponent<SetInterval>().StartFun(time, () =>
                    {
                        GameObject.Destroy(PlayAnimator);
                        text.gameObject.SetActive(false);
                    });
                })));
                break;
            case TextType.SubHp:
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgGrup.Slg, null, null, null, new ActionGO((text) =>
                {
                    text.GetComponentInChildren<Gradient>().bottomColor = Color.red;
                    text.GetComponentInChildren<Text>().text = temp.num.ToString();
                    text.gameObject.transform.position = roleBase.transform.position;

                    Animator PlayAnimator = text.GetComponentInChildren<Text>().gameObject.AddComponent<Animator>();
                    PlayAnimator.runtimeAnimatorController = AnimationManager.Instance.GetController("Hp_Right");
                    PlayAnimator.enabled = true;

                    text.AddComponent<SetInterval>().StartFun(time, () =>
                    {
                        GameObject.Destroy(PlayAnimator);
                        text.gameObject.SetActive(false);
                    });
                })));

                break;
            case TextType.Crit:
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgGrup.Slg, null, null, null, new ActionGO((text) =>
                {
                    text.GetComponentInChildren<Gradient>().bottomColor = Color.yellow;
                    text.GetComponentInChildren<Text>().text = temp.num.ToString();
                    text.gameObject.transform.position = roleBase.transform.position;

                    Animator PlayAnimator = text.GetComponentInChildren<Text>().gameObject.AddComponent<Animator>();
                    PlayAnimator.runtimeAnimatorController = AnimationManager.Instance.GetController("Crit");
                    PlayAnimator.enabled = true;

                    text.AddComponent<SetInterval>().StartFun(time, () =>
                    {
                        GameObject.Destroy(PlayAnimator);
                        text.gameObject.SetActive(false);
                    });
                })));
                break;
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
