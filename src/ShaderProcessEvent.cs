/*
 * Applies and removes visual effects on a GameObject carried in a message's data field, mostly by
 * giving its Image a new Material built from a named shader. Each effect message creates a fresh
 * material, so every message gets its own. NORMAL undoes an effect chosen by data1, STOCK adds an
 * Outline, and GHOST animates a shader float over time. The handler subscribes to seven message
 * ids in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using norlatro;
public class ShaderProcessEvent : ShaderBase
{
    override public void ProcessEvent(MsgBase msg)
    {
        ushort msgId = msg.msgId;

        switch (msgId)
        {
            case (ushort)ShaderMsg.GREYSHADER:

                {
                    // data must hold the target GameObject; if it has no Image, nothing changes.
                    MsgBaseObject msgObj = (MsgBaseObject)msg;
                    GameObject oj = (GameObject)msgObj.data;
                    Image i = oj.GetComponent<Image>();
                    if (i != null)
                    {
                        Material m = new Material(Shader.Find("UI/Default Grey"));
                        i.material = m;
                    }
                }
                break;
            case (ushort)ShaderMsg.NORMAL:

                {
                    MsgBaseObject msgObj = (MsgBaseObject)msg;
                    GameObject oj = (GameObject)msgObj.data;
                    // data1 must be a boxed int, since unboxing to any other type throws; its
                    // value picks which effect to undo.
                    ShaderMsg isGrey = (ShaderMsg)(int)msgObj.data1;
                    Image i = oj.GetComponent<Image>();
                    switch (isGrey)
                    {
                        case ShaderMsg.Strock:
                            // Destroys the Outline component that STOCK added, looked up by its
                            // type name.
                            GameObject.Destroy(oj.GetComponent("Outline"));
                            break;
                        case ShaderMsg.Grayer:
                            if (i != null)
                            {
                                // A null material makes the Image fall back to the default UI
                                // material.
                                i.material = null;
                            }
                            break;
                        case ShaderMsg.Bright:
                            {
                                if (i != null)
                                {
                                    i.material = null;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case (ushort)ShaderMsg.STOCK:
                {
                    MsgBaseObject msgObj = (MsgBaseObject)msg;
                    GameObject oj = (GameObject)msgObj.data;
                    // Each STOCK adds another Outline, so repeated messages stack outlines, and
                    // NORMAL with Strock removes one per message.
                    oj.AddComponent<Outline>();
                }
                break;
            case (ushort)ShaderMsg.BRIDGE:
                {
                    MsgBaseObject msgObj = (MsgBaseObject)msg;
                    GameObject oj = (GameObject)msgObj.data;
                    Image i = oj.GetComponent<Image>();
                    Material m = new Material(Shader.Find("Unlit/Transparent Colored (Bright)"));
                    i.material = m;
                }
                break;
            case (ushort)ShaderMsg.GHOST:
                {
                    MsgBaseObject msgObj = (MsgBaseObject)msg;
                    GameObject oj = (GameObject)msgObj.data;
                    Image i = oj.GetComponent<Image>();
                    // data1 must be a boxed int and data2 a boxed float for these casts to
                    // succeed.
                    int _pow = (int)msgObj.data1;
                    float time = (float)msgObj.data2;
                    // The fade runs in 0.02 s steps: time 1.0 gives 50 steps, and _pow 5 gives add
                    // 0.1, negated to -0.1, so setNum falls from 5 to about 0.
                    int num = (int)(time / 0.02f);
                    float add = (float)_pow / num;
                    if (_pow > 0) { add = -add; }
                    float setNum = _pow;
                    if (i != null)
                    {
                        Material m = new Material(Shader.Find("long/ghost"));
                        i.material = m;
                        // setNum and add are captured by the callback, which SetInterval receives
                        // with the step count and the interval; each call writes the new value to
                        // the material's _pow.
                        oj.AddComponent<SetInterval>().StartFunCount(0, num, 0.02f, () =>
                        {
                            setNum = setNum + add;
                            m.SetFloat("_pow", setNum);
                        });
                    }
                }
                break;
            case (ushort)ShaderMsg.WATER_BLUR:

                {
                    MsgBaseObject msgObj = (MsgBaseObject)msg;
                    GameObject oj = (GameObject)msgObj.data;
                    Image i = oj.GetComponent<Image>();
                    if (i != null)
                    {
                        // WATER_BLUR and BLINK set no material properties; they only swap in their
                        // shaders.
                        Material mt = new Material(Shader.Find("Custom/WaterBlur"));
                        i.material = mt;
                    }
                }
                break;
            case (ushort)ShaderMsg.BLINK:
                {

                    MsgBaseObject msgObj = (MsgBaseObject)msg;
                    GameObject oj = (GameObject)msgObj.data;
                    Image i = oj.GetComponent<Image>();
                    if (i != null)
                    {
                        Material mt = new Material(Shader.Find("My/MoveLight"));
                        i.material = mt;
                    }
                }
                break;
            default:
                break;
        }
    }
    void Start()
    {
        msgIds = new ushort[]{
			 (ushort)ShaderMsg.GREYSHADER,
             (ushort)ShaderMsg.NORMAL,
             (ushort)ShaderMsg.BRIDGE,
             (ushort)ShaderMsg.STOCK,
             (ushort)ShaderMsg.GHOST,
             (ushort)ShaderMsg.WATER_BLUR,
             (ushort)ShaderMsg.BLINK
         };
        RegistSelf(this, msgIds);
    }

    

    void OnDestroy()
    {
        // msgIds stays null if Start never ran, and unregistering is skipped then.
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }

}
