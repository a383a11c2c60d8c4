/*
 * Template for a logic panel: it registers for an empty message list, handles no messages, loads
 * nothing, and disables itself when hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using norlatro;
using System;

/// <summary>
/// 逻辑界面模板类
/// </summary>
public class PanelLogicModel : UIBase {
	public override void ProcessEvent (MsgBase msg) {
		ushort msgId = msg.msgId;

	}
	

	
	public override IEnumerator SynLoad(Action action = null)
	{
		yield return 0;
	}

	public override void OnAwake(){
		msgIds = new ushort[]{
			
		};
		RegistSelf(this, msgIds);
	}

	public override void Hide ()
	{
		base.Hide ();
		enabled = false;
	}
}
