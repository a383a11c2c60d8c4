/*
 * Shows floating HP/MP numbers over a role. ProcessEvent reads a TextHpMpValue and returns early
 * when the role is not in the shared fog-of-war view. Otherwise it sends message 2017 carrying a
 * callback, and the receiver runs that callback with a text GameObject. The callback colours the
 * gradient, writes the number, moves the text onto the role and plays a named animator controller.
 * After the shared 0.7333-second time, it destroys that Animator and hides the text. The damage,
 * leave and display hooks are empty.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using protobuf;

public class RoleHpMpText : BattleTree
{
    //跳字的时间
    float time = 0.7333f;
    public RoleHpMpText(string name)
        : base(name)
    {
       
    }
    /// <summary>
    /// data must be a TextHpMpValue and roleBase must be set, even though both default to null,
    /// because both are used before any other check.
    /// </summary>
    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        TextHpMpValue temp = (TextHpMpValue)data;
        // Roles outside the shared fog view get no floating text.
        if (!roleBase.IsRoleSharedWarfog())
        {
            return;
        }
       
        // Text type values without a case here show nothing. Prefixes differ by case: AddHp and
        // AddMp add "+", SubMP and CasterHp add "-", and SubHp and Crit show num exactly as given.
        switch (temp.type)
        {
            case TextType.AddHp:
                // Everything below runs inside the callback, so it only happens when the receiver
                // of message 2017 invokes it with a text object. temp and roleBase are captured,
                // so the values at send time are used.
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(2017, null, null, null,(ActionGO)((GameObject text)=> {
                   text.GetComponentInChildren<Gradient>().enabled = true;
                   text.GetComponentInChildren<Gradient>().bottomColor = Color.green;                   
                   // For example, num 35 becomes "+35".
                   text.GetComponentInChildren<Text>().text = "+" + temp.num.ToString();
                   text.gameObject.transform.position = roleBase.transform.position;                   
                   Animator no2 = text.GetComponentInChildren<Animator>();
                   // If the text object has no Animator, one is added to the Text's own object so
                   // the controller below has something to run on.
                   if (no2 == null)
                   {
                       no2 = text.GetComponentInChildren<Text>().gameObject.AddComponent<Animator>();
                   }
                   if (no2!=null)
                   {
                       // Each case picks its own controller: Hp_Left here, then Mp_Left, Hp_Right,
                       // Mp_Right, Crit and HpCaster.
                       no2.runtimeAnimatorController = AnimationManager.Instance.GetController("Hp_Left");
                       no2.enabled = true;
                       // Each call adds another SetInterval component. After time seconds it
                       // destroys the Animator and deactivates the text, so the next use of the
                       // same object adds a fresh Animator.
                       text.AddComponent<SetInterval>().StartFun(time, () => {
                           UnityEngine.Object.Destroy(no2);
                           text.gameObject.SetActive(false);
                       });
                   }
               })));
                break;
            case TextType.AddMp:
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(2017, null, null, null, (ActionGO)((GameObject text)=> {
                    text.GetComponentInChildren<Gradient>().enabled = true;
                    // The colour is purple, with red 0.5, green 0, blue 1 and full alpha.
                    text.GetComponentInChildren<Gradient>().bottomColor = new Color(0.5f,0,1,1);                   
                    text.GetComponentInChildren<Text>().text = "+" + temp.num.ToString();
                    text.gameObject.transform.position = roleBase.transform.position;                    
                    Animator no2 = text.GetComponentInChildren<Animator>();
                    if (no2 == null)
                    {
                        no2 = text.GetComponentInChildren<Text>().gameObject.AddComponent<Animator>();
                    }
                    if (no2 != null)
                    {
                        no2.runtimeAnimatorController = AnimationManager.Instance.GetController("Mp_Left");
                        no2.enabled = true;
                        text.AddComponent<SetInterval>().StartFun(time, () => {
                            UnityEngine.Object.Destroy(no2);
                            text.gameObject.SetActive(false);
                        });
                    }
                })));
                break;
            case TextType.SubHp:
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(2017, null, null, null, (ActionGO)((GameObject text)=> {
                   text.GetComponentInChildren<Gradient>().enabled = true;
                   text.GetComponentInChildren<Gradient>().bottomColor = Color.red;                   
                   // SubHp writes num without a sign. A value of -20 shows "-20", and 20 shows
                   // "20".
                   text.GetComponentInChildren<Text>().text = temp.num.ToString();
                   text.gameObject.transform.position = roleBase.transform.position;                   
                   Animator no2 = text.GetComponentInChildren<Animator>();
                   if (no2 == null)
                   {
                       no2 = text.GetComponentInChildren<Text>().gameObject.AddComponent<Animator>();
                   }
                   if (no2 != null)
                   {
                       no2.runtimeAnimatorController = AnimationManager.Instance.GetController("Hp_Right");
                       no2.enabled = true;
                       text.AddComponent<SetInterval>().StartFun(time, () => {
                           UnityEngine.Object.Destroy(no2);
                           text.gameObject.SetActive(false);
                       });
                   }
                })));
                break;
            case TextType.SubMP:
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(2017, null, null, null, (ActionGO)((GameObject text)=> {
                    text.GetComponentInChildren<Gradient>().enabled = true;
                    text.GetComponentInChildren<Gradient>().bottomColor = Color.blue;                  
                    // With num 15, the text reads "-15".
                    text.GetComponentInChildren<Text>().text = "-" + temp.num.ToString();
                    text.gameObject.transform.position = roleBase.transform.position;                   
                    Animator no2 = text.GetComponentInChildren<Animator>();
                    if (no2 == null)
                    {
                        no2 = text.GetComponentInChildren<Text>().gameObject.AddComponent<Animator>();
                    }
                    if (no2 != null)
                    {
                        no2.runtimeAnimatorController = AnimationManager.Instance.GetController("Mp_Right");
                        no2.enabled = true;
                        text.AddComponent<SetInterval>().StartFun(time, () => {
                            UnityEngine.Object.Destroy(no2);
                            text.gameObject.SetActive(false);
                        });
                    }
                })));
                break;
            case TextType.Crit:
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(2017, null, null, null, (ActionGO)((GameObject text)=> {
                    text.GetComponentInChildren<Gradient>().enabled = true;
                    text.GetComponentInChildren<Gradient>().bottomColor = Color.yellow;                  
                    // Crit shows the plain number, told apart only by the yellow gradient and the
                    // Crit controller.
                    text.GetComponentInChildren<Text>().text = temp.num.ToString();
                    text.gameObject.transform.position = roleBase.transform.position;                 
                    Animator no2 = text.GetComponentInChildren<Animator>();
                    if (no2 == null)
                    {
                        no2 = text.GetComponentInChildren<Text>().gameObject.AddComponent<Animator>();
                    }
                    if (no2 != null)
                    {
                        no2.runtimeAnimatorController = AnimationManager.Instance.GetController("Crit");
                        no2.enabled = true;
                        text.AddComponent<SetInterval>().StartFun(time, () => {
                            UnityEngine.Object.Destroy(no2);
                            text.gameObject.SetActive(false);
                        });
                    }
                })));
                break;
            case TextType.CasterHp:
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(2017, null, null, null, (ActionGO)((GameObject text)=> {
                    text.GetComponentInChildren<Gradient>().enabled = true;
                    text.GetComponentInChildren<Gradient>().bottomColor = Color.red;                  
                    // CasterHp always prepends "-", so num is expected as a positive amount.
                    text.GetComponentInChildren<Text>().text ="-"+ temp.num.ToString();
                    text.gameObject.transform.position = roleBase.transform.position;                    
                    Animator no2 = text.GetComponentInChildren<Animator>();
                    if (no2 == null)
                    {
                        no2 = text.GetComponentInChildren<Text>().gameObject.AddComponent<Animator>();
                    }
                    if (no2 != null)
                    {
                        no2.runtimeAnimatorController = AnimationManager.Instance.GetController("HpCaster");
                        no2.enabled = true;
                        text.AddComponent<SetInterval>().StartFun(time, () => {
                            UnityEngine.Object.Destroy(no2);
                            text.gameObject.SetActive(false);
                        });
                    }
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
