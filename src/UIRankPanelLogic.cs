/*
 * Runs a leaderboard panel with seven category toggles, page buttons and a grid of RankDetalScript
 * rows. Show resets to page 1 of the Hurt category at 10 rows per page and requests it. A toggle
 * switched on requests page 1 of its category, and the page buttons request neighbouring pages
 * within 1 to allPage. The one registered response, RespCharmPage, fills the rows, stores the
 * current and total page counts that bound paging, shows the player's own rank and value, and
 * shows the top-three markers on page 1 only. Guide events go out on paging, category changes and
 * closing.
 */
using System;
using protobuf;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UIRankPanelLogic : UIBase
{
	Toggle hurt;
	Toggle kill;
	Toggle damage;
	Toggle gold;
	Toggle move;
	Toggle cure;
	Toggle capture;
	Button pageUp;
	Button pageDown;
	Button close;
	Text myRank;
	Text myNum;
	Text pageNum;
	/// <summary>
	/// Set from each response, so paging steps from the page the server reported, not the one last
	/// requested.
	/// </summary>
	int currentPage;
	int allPage;
	/// <summary>
	/// Rows per page, set to 10 in Show and sent with every request.
	/// </summary>
	int onePageNum;
	RankDetalScript[] ranks;
	RankType rankType;
	Image num1;
	Image num2;
	Image num3;

	public UIRankPanelLogic ()
	{

	}

		/// <summary>
		/// Payload order: data is the current page, data1 the total pages, data2 the player's own
		/// rank, data3 the player's own value, data4 the row list.
		/// </summary>
		public override void ProcessEvent (MsgBase msg)
		{
				switch (msg.msgId) {
				case NetRegister.RespCharmPage:
						{
								MsgBaseObject msgbase = (MsgBaseObject)msg;
								int currpage = (int)msgbase.data;
								int all = (int)msgbase.data1;
								int rank = (int)msgbase.data2;
								long rewardnum = (long)msgbase.data3;
								List<Sort> sorts = (List<Sort>)msgbase.data4;
								ShowRank (sorts);
								currentPage = currpage;
								allPage = all;
								myRank.text = rank.ToString ();
								myNum.text = rewardnum.ToString ();
								// Example: page 2 of 5 reads "2 / 5".
								pageNum.text = currpage + " / " + all;
								Show123 (currpage);
						break;
				}
				}
	}

	public override IEnumerator SynLoad (Action action = null)
	{
		yield return 0;
		hurt = transform.Find ("buttonGrid/hurt").GetComponent<Toggle> ();
		kill = transform.Find ("buttonGrid/kill").GetComponent<Toggle> ();
		damage = transform.Find ("buttonGrid/damage").GetComponent<Toggle> ();
		gold = transform.Find ("buttonGrid/gold").GetComponent<Toggle> ();
		move = transform.Find ("buttonGrid/move").GetComponent<Toggle> ();
		cure = transform.Find ("buttonGrid/cure").GetComponent<Toggle> ();
		capture = transform.Find ("buttonGrid/capture").GetComponent<Toggle> ();
		close = transform.Find ("close").GetComponent<Button> ();
		pageDown = transform.Find ("down").GetComponent<Button> ();
		pageUp = transform.Find ("up").GetComponent<Button> ();
		myRank = transform.Find ("myRank/rankNum").GetComponent<Text> ();
		myNum = transform.Find ("myRank/num").GetComponent<Text> ();
		pageNum = transform.Find ("Page").GetComponent<Text> ();
		// Rows in child order; InitRankPos below must run before any response calls their Show.
		ranks = transform.Find ("rankGrid").GetComponentsInChildren<RankDetalScript> ();
		num1 = transform.Find ("1").GetComponent<Image> ();
		num2 = transform.Find ("2").GetComponent<Image> ();
		num3 = transform.Find ("3").GetComponent<Image> ();
		InitRankPos ();
		hurt.onValueChanged.AddListener (Hurt);
		kill.onValueChanged.AddListener (Kill);
		damage.onValueChanged.AddListener (Damage);
		gold.onValueChanged.AddListener (Gold);
		move.onValueChanged.AddListener (Move);
		cure.onValueChanged.AddListener (Cure);
		capture.onValueChanged.AddListener (Capture);
		pageDown.onClick.AddListener (PageDown);
		pageUp.onClick.AddListener (PageUp);
		// Closing hides the panel and reports a "close" guide event.
		close.onClick.AddListener (() => {
						Hide ();
						MsgCenter.Instance.SendToMsg (new MsgBaseObject (MsgInGame.OnGuideEvent, "close", 1f));
		});
		if (action != null) {
			action ();
		}
	}

	/// <summary>
	/// Opening always restarts at page 1 of Hurt, whatever category was shown before.
	/// </summary>
	public override void Show ()
	{
		base.Show ();
		enabled = true;
		onePageNum = 10;
		currentPage = 1;
		rankType = RankType.Hurt;
		SendMsg (new MsgBaseObject (NetRegister.ReqCharmRank, (int)rankType, onePageNum, currentPage));
	}

	public override void Hide ()
	{
		base.Hide ();
		enabled = false;
	}

	public override void OnAwake ()
	{
		msgIds = new ushort[] { NetRegister.RespCharmPage };
		RegistSelf (this, msgIds);
	}
	void PageUp ()
	{
		// No request on page 1; PageDown below likewise stops at allPage, and with allPage still 0
		// it sends nothing.
		if (currentPage > 1) {
			SendMsg (new MsgBaseObject (NetRegister.ReqCharmRank, (int)rankType, onePageNum, currentPage - 1));
			MsgCenter.Instance.SendToMsg (new MsgBaseObject (MsgInGame.OnGuideEvent, "nextpage", 1f));
		}
	}

	void PageDown ()
	{
		if (currentPage < allPage) {
			SendMsg (new MsgBaseObject (NetRegister.ReqCharmRank, (int)rankType, onePageNum, currentPage + 1));
			MsgCenter.Instance.SendToMsg (new MsgBaseObject (MsgInGame.OnGuideEvent, "nextpage", 1f));
		}
	}

	void Capture (bool arg0)
	{
		// onValueChanged fires both when a toggle turns on and when it turns off; only turning on
		// sends a request. The six handlers below follow the same pattern.
		if (arg0) {
			currentPage = 1;
			rankType = RankType.Capture;
			SendMsg (new MsgBaseObject (NetRegister.ReqCharmRank, (int)rankType, onePageNum, currentPage));
			MsgCenter.Instance.SendToMsg (new MsgBaseObject (MsgInGame.OnGuideEvent, "nextpage", 1f));
		}
	}

	void Cure (bool arg0)
	{
		if (arg0) {
			currentPage = 1;
			rankType = RankType.Cure;
			SendMsg (new MsgBaseObject (NetRegister.ReqCharmRank, (int)rankType, onePageNum, currentPage));
			MsgCenter.Instance.SendToMsg (new MsgBaseObject (MsgInGame.OnGuideEvent, "nextpage", 1f));
		}
	}

	void Move (bool arg0)
	{
		if (arg0) {
			currentPage = 1;
			rankType = RankType.Move;
			SendMsg (new MsgBaseObject (NetRegister.ReqCharmRank, (int)rankType, onePageNum, currentPage));
			MsgCenter.Instance.SendToMsg (new MsgBaseObject (MsgInGame.OnGuideEvent, "nextpage", 1f));
		}
	}

	void Gold (bool arg0)
	{
		if (arg0) {
			currentPage = 1;
			rankType = RankType.Gold;
			SendMsg (new MsgBaseObject (NetRegister.ReqCharmRank, (int)rankType, onePageNum, currentPage));
			MsgCenter.Instance.SendToMsg (new MsgBaseObject (MsgInGame.OnGuideEvent, "nextpage", 1f));
		}
	}

	void Damage (bool arg0)
	{
		if (arg0) {
			currentPage = 1;
			rankType = RankType.Damage;
			SendMsg (new MsgBaseObject (NetRegister.ReqCharmRank, (int)rankType, onePageNum, currentPage));
			MsgCenter.Instance.SendToMsg (new MsgBaseObject (MsgInGame.OnGuideEvent, "nextpage", 1f));
		}
	}

	void Kill (bool arg0)
	{
		if (arg0) {
			currentPage = 1;
			rankType = RankType.Kill;
			SendMsg (new MsgBaseObject (NetRegister.ReqCharmRank, (int)rankType, onePageNum, currentPage));
			MsgCenter.Instance.SendToMsg (new MsgBaseObject (MsgInGame.OnGuideEvent, "nextpage", 1f));
		}
	}

	void Hurt (bool arg0)
	{
		if (arg0) {
			currentPage = 1;
			rankType = RankType.Hurt;
			SendMsg (new MsgBaseObject (NetRegister.ReqCharmRank, (int)rankType, onePageNum, currentPage));
			MsgCenter.Instance.SendToMsg (new MsgBaseObject (MsgInGame.OnGuideEvent, "nextpage", 1f));
		}
	}

	void InitRankPos ()
	{
		for (int i = 0; i < ranks.Length; i++) {
			int temp = i;
			ranks [temp].InitPos ();
		}
	}

	void ClearRankNum ()
	{
		for (int i = 0; i < ranks.Length; i++) {
			int temp = i;
			ranks [temp].Clear ();
		}
	}

	/// <summary>
	/// All rows are cleared first so a short last page leaves no stale entries; assumes no more
	/// entries than rows.
	/// </summary>
	void ShowRank (List<Sort> data)
	{
		ClearRankNum ();
		for (int i = 0; i < data.Count; i++) {
			int temp = i;
			// The entry's num is shown as the rank and val as the value.
			ranks [temp].Show (data [temp].nickname, data [temp].num, data [temp].val);
		}
	}

	/// <summary>
	/// The top-three markers show only on page 1, where ranks 1 to 3 appear.
	/// </summary>
	void Show123 (int page)
	{
		if (page > 1) {
			num1.gameObject.SetActive (false);
			num2.gameObject.SetActive (false);
			num3.gameObject.SetActive (false);
		} else {
			num1.gameObject.SetActive (true);
			num2.gameObject.SetActive (true);
			num3.gameObject.SetActive (true);
		}
	}

	void OnDestroy ()
	{
		if (msgIds != null) {
			UnRegistSelf (this, msgIds);
			// Unused assets are unloaded only when registration had happened.
			Resources.UnloadUnusedAssets ();
		}
	}
}
