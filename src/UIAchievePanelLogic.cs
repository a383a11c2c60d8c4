/*
 * Achievement browser panel with three category toggles, page buttons and a set of AchieveDetal
 * cards. SynLoad waits a frame, finds the widgets, hooks the listeners and runs InitPos on every
 * card before any card is filled. Each category change or page turn hides all cards; InitAchieve
 * rebuilds the list of chain heads for the category, and InitDetal fills the cards of the current
 * page from that list and the player's achievement records.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using norlatro;
using System;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using protobuf;
using norlatro;
using DG.Tweening;
using DG.Tweening.Plugins;


public class UIAchievePanelLogic : UIBase {
	Toggle adolesce;
	Toggle risk;
	Toggle battlefield;
	AchieveDetal[] detals;
	DetalPos detalPos;
	Text dots;
	Button next;
	Button back;
	Button goBack;

	int currentPage;
	List<AchievementSheet> achs = new List<AchievementSheet>();
	
	public override void ProcessEvent (MsgBase msg)
	{
		ushort msgId = msg.msgId;

	}
	

	public override void OnAwake()
	{
		msgIds = new ushort[]{
		};
		RegistSelf(this, msgIds);
	}
	
	public override IEnumerator SynLoad(Action action = null)
	{
		yield return 0;

		adolesce = transform.Find("RightButton/adolesce").GetComponent<Toggle>();
		risk = transform.Find("RightButton/risk").GetComponent<Toggle>();
		battlefield = transform.Find("RightButton/battlefield").GetComponent<Toggle>();
		detals = transform.Find("Detal").GetComponentsInChildren<AchieveDetal>();
		dots = transform.Find("AchieveDot").GetComponent<Text>();
		next = transform.Find("Next").GetComponent<Button>();
		back = transform.Find("Back").GetComponent<Button>();
		goBack = transform.Find("goBack/BtnBack").GetComponent<Button>();
		dots.text = PlayerManager.Instance.achieveDots.ToString ();
		adolesce.onValueChanged.AddListener(Adolesce);
		risk.onValueChanged.AddListener(Risk);
		battlefield.onValueChanged.AddListener(Battlefield);
		next.onClick.AddListener(Next);
		back.onClick.AddListener(Back);
		goBack.onClick.AddListener(GoBack);
		InitDetalPos ();
		// action runs only after all widgets and cards are ready.
		if(action != null) action.Invoke ();
	}

	void GoBack(){
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)PAEnum.CHOOSE_FUNC, "close",1f));
		Hide ();
	}

	public override void Show()
	{
		currentPage = 1;
		hideDetal();
		InitAchieve(DetalPos.adolesce);
		InitDetal(currentPage);
		base.Show();
	}

	private void Back(){
		if (currentPage > 1) {
			currentPage -- ;
		}
		hideDetal ();
		InitDetal (currentPage);
	}

	private void Next(){
		// The page cap is half the card count: 12 cards allow pages up to 6.
		if (currentPage < detals.Length / 2) {
			currentPage++;
		}
		hideDetal ();
		InitDetal (currentPage);
	}

	private void Battlefield(bool arg0){
		if (arg0) {
			currentPage = 1;
			hideDetal ();
			InitAchieve (DetalPos.battlefield);
			InitDetal (currentPage);
		}
	}

	private void Risk(bool arg0){
		if (arg0) {
			currentPage = 1;
			hideDetal ();
			InitAchieve (DetalPos.risk);
			InitDetal (currentPage);
		}
	}
	private void Adolesce(bool arg0){
		if (arg0) {
			currentPage = 1;
			hideDetal ();
			InitAchieve (DetalPos.adolesce);
			InitDetal (currentPage);
		}
	}
	/// <summary>
	/// Hiding every card first clears leftovers from the previous page or category.
	/// </summary>
	private void hideDetal(){
		for (int i = 0; i < detals.Length; i ++) {
			detals[i].gameObject.SetActive(false);
		}
	}

	private void InitAchieve(DetalPos pos){
		achs.Clear ();
		foreach (AchievementSheet item in AchievementSheet.GetDictionary().Values) {
			if (item.AchType == (int)pos){
				// Keeps only the first id of each type's chain of five, plus ids 1 and 2; for
				// example, type 4 keeps id 8.
				if(int.Parse(item.ID) == (item.Type - 3) * 5 + 3){
					achs.Add(item);
				}
				else if(int.Parse(item.ID) == 1 || int.Parse(item.ID) == 2){
					achs.Add(item);
				}
			}
		}
	}

	private void InitDetal(int page){
		List<Cj> pAchs = PlayerManager.Instance.achievements;

		// Each page holds six entries, and the card index equals the list index, so page 2 uses
		// cards 6 to 11 and entries past the card count are not shown.
		for(int i = (page - 1) * 6; i < achs.Count && i < page * 6; i++){
			if (i < detals.Length) {
				detals [i].gameObject.SetActive (true);
				// Ids 1 and 2 still take a slot, but their cards stay hidden.
				if(int.Parse(achs[i].ID) == 1){
					detals[i].gameObject.SetActive(false);
				}
				else if(int.Parse(achs[i].ID) == 2){
					detals[i].gameObject.SetActive(false);
				}				
				else {
					// The card starts at progress 0; the player's records of the same type then
					// refine it, and the last matching record wins.
					detals [i].Init (int.Parse (achs [i].ID), achs [i].Type, achs[i].Name, 0, achs[i].Info);
					Dictionary<int, int> award = new Dictionary<int, int> ();
					for (int k = 0; k < pAchs.Count; k ++){
						if(IdGetType(pAchs[k].id) == achs[i].Type){
							/*自动领取*/
							if (pAchs [k].flag == 1) {
								// Dictionary.Add throws on a repeated key, so one type's records
								// must not repeat an id.
								award.Add(pAchs[k].id, pAchs[k].flag);
							}
							if (pAchs [k].flag == 2) {
								award.Add(pAchs[k].id, pAchs[k].flag);
							}
							/*移动成就id*/
							if(IdGetType(pAchs[k].id) == 3 &&  pAchs[k].status == 1){
								// A finished type 3 record moves the card to the next id; id 7,
								// the last of ids 3 to 7, stays on itself with its own progress.
								if(pAchs[k].id + 1 < 8){
									AchievementSheet aach = AchievementSheet.Get((pAchs[k].id + 1).ToString());
									detals[i].Refresh(int.Parse (aach.ID), aach.Type, aach.Name, 0, aach.Info);
									detals[i].ShowAward(award);
								}
								else if(pAchs[k].id + 1 == 8){
									AchievementSheet aach = AchievementSheet.Get((pAchs[k].id).ToString());
									detals[i].Refresh(int.Parse (aach.ID), aach.Type, aach.Name, pAchs[k].num, aach.Info);									detals[i].ShowAward(award);
								}
							}
							// An unfinished record shows its own id and progress.
							if(pAchs[k].status == 0 ){
								AchievementSheet aach = AchievementSheet.Get(pAchs[k].id.ToString());
								detals[i].Refresh(int.Parse (aach.ID), aach.Type, aach.Name, pAchs[k].num, aach.Info);
								detals[i].ShowAward(award);
							}
						}
					}
				}
			}
		}
	}
	private int IdGetType(int id){
		AchievementSheet aach = AchievementSheet.Get(id.ToString());
		return aach.Type;
	}
	private void InitDetalPos(){
		for (int i = 0; i < detals.Length; i++) {
			detals [i].InitPos ();
		}
	}

	void OnDestroy () {
		// Unregisters and unloads unused assets only if OnAwake ran.
		if (msgIds != null) {
			UnRegistSelf(this, msgIds);
			Resources.UnloadUnusedAssets();
		}
	}
}
