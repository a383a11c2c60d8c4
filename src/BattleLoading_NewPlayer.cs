/*
 * Drives the loading bar for the new-player battle from UISliderNewPlayer messages, each carrying
 * a float progress value. Every value fills the bar image and slides the Spine role along it.
 * Progress of 1 starts a 0.5-second delay, after which the background music and sound are updated,
 * this object is destroyed and the first-play widget is opened. OnAwake registers for messages and
 * OnDestroy unregisters them.
 */
using Game.Tools;
using protobuf;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
public  class BattleLoading_NewPlayer  : UIBase {
	Image slider;
	SkeletonGraphic loadRole;
	private int count = 0;
	private float posX;
	public override void ProcessEvent(MsgBase msg){
		switch (msg.msgId){
		case (ushort)MsgALL.UISliderNewPlayer:
			MsgBaseObject data = (MsgBaseObject)msg;
			float temp = (float)data.data;
			SetImage(temp);
			SetRoleLoad(temp);
			// Exact float equality, so the hand-off only happens if the sender passes precisely 1.
			if (temp == 1)
			{
				gameObject.AddComponent<SetInterval>().StartFun(0.5f, () =>
				{
					SendMsg(new MsgBaseObject((ushort)MsgALL.UpdatePlayBackGroundMusic, "bgmmap99"));
					//设置音效
					SendMsg(new MsgBase((ushort)MsgALL.SetMusicSound));
					// Unity defers Destroy to the end of the frame, so ShowFirstPlayer on the next
					// line still runs.
					Destroy(this.gameObject);
					ShowFirstPlayer();
				});
			}
			break;
		default:
			break;
		}
	}
	public void ShowFirstPlayer()
	{
		var go = UIManager.Instance.ShowWidth(UIWidth.FirstPlay);
		go.transform.SetParent(GameObject.Find("Main Camera").transform);
		go.transform.localPosition = new Vector3(0,0,10);
		go.transform.localScale = Vector3.one;
		SendMsg(new MsgBaseObject((ushort)MsgALL.NewPlayerGuideChange,11));
	}
	public override void OnAwake(){
		slider = transform.Find("amount").GetComponent<Image>();
		loadRole = transform.Find("loadRole").GetComponent<SkeletonGraphic>();
		// Starting x is cached so SetRoleLoad can offset from it instead of adding onto an already
		// moved position.
		posX = loadRole.transform.localPosition.x;
		SetImage(0f);
        msgIds = new ushort[] { 
            (ushort)MsgALL.UISliderNewPlayer,
            (ushort)MsgALL.CleanUIBase,
        };
        RegistSelf(this,msgIds);
	}
	void SetImage(float amount)
	{
		slider.fillAmount = amount;
	}
	void SetRoleLoad(float amount)
	{
		var width = slider.GetComponent<RectTransform>().sizeDelta.x;
		// With posX = -300, a bar width of 600 and amount 0.5, the role lands at x = 0; the y
		// position is kept.
		loadRole.transform.localPosition = new Vector2(posX+width*amount,loadRole.transform.localPosition.y);
	}
	void OnDestroy()
	{
		if(msgIds != null)
			UnRegistSelf(this,msgIds);
	}
}
