/*
 * Registers with an empty message-ID array on Start and unregisters on destroy; ProcessEvent reads
 * the ID but does nothing.
 */
using UnityEngine;

public class AnimationProcessEvent : AnimationBase
{
    public override void ProcessEvent(MsgBase msg)
    {
        ushort id = msg.msgId;
    }

    void Start()
    {
        msgIds = new ushort[] {};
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
