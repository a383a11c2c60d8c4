/*
 * A message with six untyped data slots and callbacks of four shapes. Each constructor sets msgId
 * and some of these fields and leaves the rest null. Receivers cast each slot back to the type the
 * sender boxed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MsgBaseObject:MsgBase
{
    public object data;
    public object data1;
    public object data2;
    public object data3;
    public object data4;
    public object data5;
    public Action action1;  
    public ActionGO actionGo;
    public Action<Sprite> actionSprite;
    public Action<Text> actionText;
    /// <summary>
    /// Every argument after id is optional, so new MsgBaseObject(24011, "pvpready", 1f) fills only
    /// data and data1.
    /// </summary>
    public MsgBaseObject(ushort id,object tempData=null,object tempData1=null,object tempData2 = null, object tempData3 = null, object tempData4 = null, object tempData5 = null,Action t_Action=null)
    {
        this.msgId = id;
        this.data = tempData;
        this.data1 = tempData1;
        this.data2 = tempData2;
        this.data3 = tempData3;
        this.data4 = tempData4;
        this.data5 = tempData5;
        this.action1 = t_Action;
    }
    /// <summary>
    /// A lambda can't convert to object, so a call with three data values and then a lambda
    /// resolves here rather than to the first constructor.
    /// </summary>
    public MsgBaseObject(ushort id, object tempData, object tempData1, object tempData2, Action action)
    {
        this.msgId = id;
        this.data = tempData;
        this.data1 = tempData1;
        this.data2 = tempData2;
        this.action1 = action;
    }
    public MsgBaseObject(ushort id, object tempData, object tempData1, object tempData2, ActionGO actionGo)
    {
        this.msgId = id;
        this.data = tempData;
        this.data1 = tempData1;
        this.data2 = tempData2;
        this.actionGo = actionGo;
    } 
    /// <summary>
    /// MsgBaseObject(id, () =&gt; ...) resolves here for the same reason, because a lambda has no
    /// conversion to object.
    /// </summary>
    public MsgBaseObject(ushort id,  Action action)
    {
        this.msgId = id;
        this.action1 = action;
    }
    public MsgBaseObject(ushort id, object tempData, Action<Text> action)
    {
        this.msgId = id;
        this.data = tempData;
        this.actionText = action;
    }
    /// <summary>
    /// The Sprite callback overload takes two data values, and the Text overload at the line above
    /// takes one, so the argument count selects between them.
    /// </summary>
    public MsgBaseObject(ushort id, object tempData, object tempData1, Action<Sprite> action)
    {
        this.msgId = id;
        this.data = tempData;
        this.data1 = tempData1;
        this.actionSprite = action;
    }
}
