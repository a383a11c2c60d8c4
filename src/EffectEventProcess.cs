/*
 * Registers with an empty message-ID array and unregisters on destroy. ProcessEvent has no body.
 */
using UnityEngine;

public class EffectEventProcess : EffectBase
{
    public override void ProcessEvent(MsgBase msg)
    {
          
    }

    void Start()
    {
        msgIds = new ushort[] { };
        RegistSelf(this, msgIds);
    }

    private void OnDestroy()
    {
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }
}
