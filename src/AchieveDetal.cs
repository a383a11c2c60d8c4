/*
 * Shows one achievement card: its name, description, progress text and fill bar, plus a row of
 * reward slots. InitPos must run first to cache the child widgets and wire each slot's icon to
 * send message 12046 with that slot's achievement id. Init fills the card and rebuilds the slots,
 * Refresh updates only the texts and bar, and ShowAward paints the slots from a map of achievement
 * id to reward flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using norlatro;

public class AchieveDetal : MonoBehaviour {
	public int id;
	public int thisType;
	Text thisname;
	Text introduce;
	Text num;
	Image rate;
	UIMoveEmptyScript[] buttons;
		
	public void InitPos(){
		thisname = transform.Find ("name").GetComponent<Text>();
		introduce = transform.Find ("introduce").GetComponent<Text>();
		num = transform.Find ("num").GetComponent<Text>();
		rate = transform.Find ("jindutiao").GetComponent<Image>();
		// k copies i so each listener keeps its own slot; for thisType 4, slot 2 sends 10.
		buttons = transform.Find ("awardGrid").GetComponentsInChildren<UIMoveEmptyScript>();
		// Slot k of a type's row holds the achievement (Type - 3) * 5 + 3 + k (see InitAward); its icon claims it.
		for (int i = 0; i < buttons.Length; i++) { int k = i; buttons[i].transform.Find("icon").GetComponent<Button>().onClick.AddListener(() => MsgCenter.Instance.SendToMsg(new MsgBaseObject(12046, (thisType - 3) * 5 + 3 + k))); }
	}
	
	// Use this for initialization
	public void Init (int Id, int type,  string iname, long Num, string Introduce) {
		id = Id;
		thisType = type;
		AchievementSheet ach = AchievementSheet.Get (id.ToString());
		thisname.text = iname;
		introduce.text = Introduce;
		// Goals above 99999999 are shown in hundreds of millions with an E suffix, and the
		// remainder is dropped: 250000000 shows as /2E.
		if (ach.Condition > 99999999) {
			num.text = Num.ToString() + "/" + (ach.Condition / 100000000).ToString() + "E";
		} else {
			num.text = Num.ToString() + "/" + ach.Condition.ToString();
		}
		// fillAmount is Num over the goal, so 30 of 120 gives 0.25.
		rate.fillAmount = (float)Num / (float)ach.Condition;
		ButtonsClear ();
		InitAward ();
		
	}
	public void Refresh(int Id, int type, string iname, long Num, string Introduce){
		id = Id;
		thisType = type;
		AchievementSheet ach = AchievementSheet.Get (id.ToString());
		thisname.text = iname;
		introduce.text = Introduce;
		if (ach.Condition > 99999999) {
			num.text = Num.ToString() + "/" + (ach.Condition / 100000000).ToString() + "E";
		} else {
			num.text = Num.ToString() + "/" + ach.Condition.ToString();
		}
		rate.fillAmount = (float)Num / (float)ach.Condition;
	}
	/*
	 * 最开始的设计，已废弃
	 * */
	public void InitOneOrTwo(int id){
		
	}	

	/// <summary>
	/// Puts every slot back to visible, white and not clickable before the rewards are applied.
	/// </summary>
	private void ButtonsClear(){
		for (int i = 0; i < buttons.Length; i++) {
			Button button = buttons[i].transform.Find("icon").GetComponent<Button>();
			button.image.color = new Color(1,1,1,1);
			button.interactable = false;
			buttons[i].gameObject.SetActive(true);
		}
	}
	public void InitAward(){
		foreach (AchievementSheet item in AchievementSheet.GetDictionary().Values) {
			int count = 0;
			if (int.Parse(item.ID) < 3) {
				ButtonsClear();
			}
			if (item.Type == thisType && item.Type > 2) {
				if(item.Reward == 0){
					// Entries of this type with no reward hide their slot; ID 9 maps to slot (9 -
					// 3) % 5 = 1.
					buttons[(int.Parse(item.ID) - 3) % 5].gameObject.SetActive(false);
					buttons[(int.Parse(item.ID) - 3) % 5].GetComponentInChildren<Button>().interactable = false;
				}
				count++;
			}
			if(count >= 5) return;
		}
	}
	public void ShowAward(Dictionary<int, int> award){
		// Re-applies the hidden slots first; then flag 1 makes a slot clickable and flag 2 tints
		// it magenta.
		InitAward ();
		foreach (int item in award.Keys) {
			if(award[item] == 1){
				buttons[(item - 3) % 5].GetComponentInChildren<Button>().interactable = true;
			}
			else if(award[item] == 2){
				buttons[(item - 3) % 5].GetComponentInChildren<Image>().color = new Color(1,0, 1, 1);
			}
		}
	}
}
