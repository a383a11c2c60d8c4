/*
 * Runs the big-map screen: a role chooser with three type buttons and a name field, and eight map
 * buttons that each reveal a chapter button which opens the PvE panel at that chapter. Setup runs
 * in a coroutine that registers for messages, waits, then finds children by path and wires
 * listeners, so every click handler depends on fields filled there. ProcessEvent stores the PvE
 * panel, shows a go-back widget, or starts the first-play flow. Picking a type updates
 * PlayerManager, fills the intro text and stars from AbilitySheet, and animates the three type
 * buttons between slots.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; 

/// <summary>
/// Values start at 1, so the int form serves as the AbilitySheet key ("1" to "3") and as the body
/// number given to PlayerManager; 0 is not a member, and JudgeIsFirst treats a currentBodyType of 0
/// as no type chosen yet.
/// </summary>
public enum type{
	power=1,
	agility=2,
	intellect=3
};

public class UIBigMap : UIBase {

	Transform firstChoose;
	Transform chapterGrid;

	Button sure;
	/// <summary>
	/// The three clickable slots; ShowBodyRotate reads their local x to tell which slot each one is
	/// in.
	/// </summary>
	Button type1;
	Button type2;
	Button type3;

	/// <summary>
	/// Child buttons inside tp1 to tp3, wired to the same Type handlers as their parents, so
	/// clicking either one has the same effect.
	/// </summary>
	Button type11;
	Button type22;
	Button type33;

	/// <summary>
	/// Highlight images under each slot; setup and ShowChoose keep exactly one of the three active.
	/// </summary>
	Image choose1;
	Image choose2;
	Image choose3;

	Text roleType;
	Text roleDetal;

	GameObject bodyMask;
	/// <summary>
	/// Filled from every Image under each StarGrid; ShowRoleStar lights a leading run of each
	/// array.
	/// </summary>
	Image[] starAtt;
	Image[] starDef;
	Image[] starAct;

	/// <summary>
	/// World positions of type1 to type3 taken once at setup with z forced to 0; they are the fixed
	/// endpoints passed to Bezier.SetSlerp, while the slot tests in ShowBodyRotate use local
	/// positions.
	/// </summary>
	Vector3 bPos1;
	Vector3 bPos2;
	Vector3 bPos3;

	InputField inputName;
	/// <summary>
	/// Last chosen role type; Sure sends it with the name, so it must be set before the name is
	/// confirmed.
	/// </summary>
	type currentType;
    /// <summary>
    /// Not found by path like the other buttons; if either is null when the coroutine reaches the
    /// wiring step, AddListener throws and the remaining setup does not run.
    /// </summary>
    public Button btn1;
    public Button btn2;

	/// <summary>
	/// Hidden by AllBack at setup; each is shown by the matching butn button.
	/// </summary>
	Button chapter1;
	Button chapter2;
	Button chapter3;
	Button chapter4;
	Button chapter5;
	Button chapter6;
	Button chapter7;
	Button chapter8;

	Button butn1;
	Button butn2;
	Button butn3;
	Button butn4;
	Button butn5;
	Button butn6;
	Button butn7;
	Button butn8;


	Button allBack;

	/// <summary>
	/// Stays null until an ADDPVEUIBASE message arrives; every Chapter handler calls Show on it.
	/// </summary>
	UIBase PveUbase;


	public override void ProcessEvent (MsgBase msg)
	{
		switch(msg.msgId){

		// StartFirstPlay runs before the chooser is hidden, so the first-play widget is already up
		// when the chooser disappears.
		case (ushort)MsgIdConst.SHOWCHOOSEIMAE:
			StartFirstPlay ();
			firstChoose.gameObject.SetActive (false);
			break;

		case (ushort)MsgIdConst.ADDPVEUIBASE:
			MsgBaseObject data1 = (MsgBaseObject)msg;
			PveUbase = (UIBase)data1.data;
			break;

		case (ushort)MsgIdConst.SHOWGOBACK:
			// SetParent keeps the world position by default, so local position and scale are reset
			// afterwards to centre the widget on the canvas at unit size.
			GameObject trip = UIManager.Instance.ShowWidth (UIWidth.GoBackGame,null);
			trip.transform.SetParent (GameObject.Find("Canvas").transform);
			trip.transform.localPosition = Vector3.zero;
			trip.transform.localScale = Vector3.one;
			break;
		}
	}

	public override void OnAwake ()
	{
		// Returns at once; all fields are filled later by the coroutine.
		StartCoroutine (StarOnAwake ());
	}

	/// <summary>
	/// Registers for messages, then waits one second before finding children and wiring buttons.
	/// Button handlers cannot run before they are wired.
	/// </summary>
	public IEnumerator StarOnAwake()
	{
		// Registration comes first: the town menu hands over the PvE panel (ADDPVEUIBASE) as soon as
		// its preload ends, which can be within the second. SHOWCHOOSEIMAE follows the Sure button,
		// so it never runs against unassigned fields. OnDestroy uses a null msgIds to tell that this
		// point was never reached.
		msgIds = new ushort[]{ 
			(ushort)MsgIdConst.SHOWCHOOSEIMAE,
			(ushort)MsgIdConst.ADDPVEUIBASE,
			(ushort)MsgIdConst.SHOWGOBACK
		};
		RegistSelf (this, msgIds);
		yield return new WaitForSeconds (1f);
		 // Runs before any child lookup because it only needs this transform.
		 ShowMapEffect ();
		firstChoose = transform.Find ("FirstChoose");
		chapterGrid = transform.Find ("Chapters");

		sure = firstChoose.Find ("Sure").GetComponent<Button> ();
		type1 = firstChoose.Find ("TypeGrid/tp1").GetComponent<Button> ();
		type2 = firstChoose.Find ("TypeGrid/tp2").GetComponent<Button> ();
		type3 = firstChoose.Find ("TypeGrid/tp3").GetComponent<Button> ();
		type11 = firstChoose.Find ("TypeGrid/tp1/Type1").GetComponent<Button> ();
		type22 = firstChoose.Find ("TypeGrid/tp2/Type2").GetComponent<Button> ();
		type33 = firstChoose.Find ("TypeGrid/tp3/Type3").GetComponent<Button> ();

		choose1= firstChoose.Find ("TypeGrid/tp1/dizuo").GetComponent<Image> ();
		choose2= firstChoose.Find ("TypeGrid/tp2/dizuo").GetComponent<Image> ();
		choose3= firstChoose.Find ("TypeGrid/tp3/dizuo").GetComponent<Image> ();

		roleType = firstChoose.Find ("Introduce/roleType").GetComponent<Text> ();
		roleDetal = firstChoose.Find ("Introduce/roledetal").GetComponent<Text> ();
		bodyMask = firstChoose.Find ("TypeGrid/mask").gameObject;
		starAtt = firstChoose.Find ("Introduce/attack/StarGrid").GetComponentsInChildren<Image> ();
		starDef = firstChoose.Find ("Introduce/def/StarGrid").GetComponentsInChildren<Image> ();
		starAct = firstChoose.Find ("Introduce/act/StarGrid").GetComponentsInChildren<Image> ();
		inputName= firstChoose.Find ("InputName").GetComponent<InputField> ();

		chapter1 = chapterGrid.Find ("Chapter1").GetComponent<Button> ();
		chapter2 = chapterGrid.Find ("Chapter2").GetComponent<Button> ();
		chapter3 = chapterGrid.Find ("Chapter3").GetComponent<Button> ();
		chapter4 = chapterGrid.Find ("Chapter4").GetComponent<Button> ();
		chapter5 = chapterGrid.Find ("Chapter5").GetComponent<Button> ();
		chapter6 = chapterGrid.Find ("Chapter6").GetComponent<Button> ();
		chapter7 = chapterGrid.Find ("Chapter7").GetComponent<Button> ();
		chapter8 = chapterGrid.Find ("Chapter8").GetComponent<Button> ();

		butn1 = chapterGrid.Find ("btn1").GetComponent<Button> ();
		butn2 = chapterGrid.Find ("btn2").GetComponent<Button> ();
		butn3 = chapterGrid.Find ("btn3").GetComponent<Button> ();
		butn4 = chapterGrid.Find ("btn4").GetComponent<Button> ();
		butn5 = chapterGrid.Find ("btn5").GetComponent<Button> ();
		butn6 = chapterGrid.Find ("btn6").GetComponent<Button> ();
		butn7 = chapterGrid.Find ("btn7").GetComponent<Button> ();
		butn8 = chapterGrid.Find ("btn8").GetComponent<Button> ();

		allBack = chapterGrid.Find ("allBack").GetComponent<Button> ();

		sure.onClick.AddListener (Sure);
		type1.onClick.AddListener (Type1);
		type2.onClick.AddListener (Type2); 
		type3.onClick.AddListener (Type3);

		type11.onClick.AddListener (Type1);
		type22.onClick.AddListener (Type2);
		type33.onClick.AddListener (Type3);

		// Needs firstChoose, so it comes after the lookups; it decides whether the chooser is
		// visible for this player.
		JudgeIsFirst ();

		chapter1.onClick.AddListener (Chapter1);
		chapter2.onClick.AddListener (Chapter2);
		chapter3.onClick.AddListener (Chapter3);
		chapter4.onClick.AddListener (Chapter4);
		chapter5.onClick.AddListener (Chapter5);
		chapter6.onClick.AddListener (Chapter6);
		chapter7.onClick.AddListener (Chapter7);
		chapter8.onClick.AddListener (Chapter8);

		butn1.onClick.AddListener (BTN1);
		butn2.onClick.AddListener (BTN2);
		butn3.onClick.AddListener (BTN3);
		butn4.onClick.AddListener (BTN4);
		butn5.onClick.AddListener (BTN5);
		butn6.onClick.AddListener (BTN6);
		butn7.onClick.AddListener (BTN7);
		butn8.onClick.AddListener (BTN8);

		allBack.onClick.AddListener (AllBack);

		btn1.onClick.AddListener (Btn1);
		btn2.onClick.AddListener (Btn2);

		// The chooser opens on the power type, with its highlight lit directly below.
		currentType = type.power;
		// Captured after the one-second wait; a later change to the buttons' layout does not
		// update these endpoints.
		bPos1 = new Vector3 (type1.transform.position.x, type1.transform.position.y, 0);
		bPos2 = new Vector3 (type2.transform.position.x, type2.transform.position.y, 0);
		bPos3 = new Vector3 (type3.transform.position.x, type3.transform.position.y, 0);

		// Leaves only the map buttons visible; chapter buttons appear through the butn handlers.
		AllBack ();
		ClearStar ();
		bodyMask.SetActive (false);
		// Repeats ShowRoleIntro for the default type but skips ShowBodyRotate, so no animation
		// runs and choose1 is lit here instead of by ShowChoose.
		AbilitySheet role = AbilitySheet.Get (((int)currentType).ToString ());
		if (currentType == type.power) {
			roleType.text = "力量型";

		} else if (currentType == type.agility){
			roleType.text = "敏捷性";

		}else if (currentType == type.intellect){
			roleType.text = "智力型";

		}
		roleDetal.text = role.Info;
		ShowRoleStar (role.Info2);
		choose1.gameObject.SetActive (true);
		choose2.gameObject.SetActive (false);
		choose3.gameObject.SetActive (false);


	}

	void ShowMapEffect(){
		// The effect is attached to this screen and reset to its centre at unit scale; its child
		// "huazhao" is then sent out with HUADONG for another listener to use.
		GameObject effext = EffectManager.Instance.ShowEffect ("map", string.Empty);
		effext.transform.SetParent (transform);
		effext.transform.localPosition = Vector3.zero;
		effext.transform.localScale = Vector3.one;
		GameObject huazhao = effext.transform.Find ("huazhao").gameObject;

		SendMsg (new MsgBaseObject ((ushort)MsgIdConst.HUADONG, huazhao));
	}

	/// <summary>
	/// Hides all eight chapter buttons and the back button itself, returning the map to its plain
	/// state.
	/// </summary>
	void AllBack(){
		chapter1.gameObject.SetActive (false);
		chapter2.gameObject.SetActive (false);
		chapter3.gameObject.SetActive (false);
		chapter4.gameObject.SetActive (false);
		chapter5.gameObject.SetActive (false);
		chapter6.gameObject.SetActive (false);
		chapter7.gameObject.SetActive (false);
		chapter8.gameObject.SetActive (false);

		allBack.gameObject.SetActive (false);

	}

	/// <summary>
	/// Each BTN handler shows its own chapter button and allBack but hides nothing, so several
	/// chapter buttons can stay visible together until AllBack runs.
	/// </summary>
	void BTN8(){
		chapter8.gameObject.SetActive (true);
		allBack.gameObject.SetActive (true);
		MsgCenter.Instance.SendToMsg (new MsgBaseObject ((ushort)MsgIdConst.ADDSOUNDMATCH, "button", 1f));

	}

	void BTN7(){
		chapter7.gameObject.SetActive (true);
		allBack.gameObject.SetActive (true);
		MsgCenter.Instance.SendToMsg (new MsgBaseObject ((ushort)MsgIdConst.ADDSOUNDMATCH, "button", 1f));

	}

	void BTN6(){
		chapter6.gameObject.SetActive (true);
		allBack.gameObject.SetActive (true);
		MsgCenter.Instance.SendToMsg (new MsgBaseObject ((ushort)MsgIdConst.ADDSOUNDMATCH, "button", 1f));

	}

	void BTN5(){
		chapter5.gameObject.SetActive (true);
		allBack.gameObject.SetActive (true);
		MsgCenter.Instance.SendToMsg (new MsgBaseObject ((ushort)MsgIdConst.ADDSOUNDMATCH, "button", 1f));

	}

	void BTN4(){
		chapter4.gameObject.SetActive (true);
		allBack.gameObject.SetActive (true);
		MsgCenter.Instance.SendToMsg (new MsgBaseObject ((ushort)MsgIdConst.ADDSOUNDMATCH, "button", 1f));

	}

	void BTN3(){
		chapter3.gameObject.SetActive (true);
		allBack.gameObject.SetActive (true);
		MsgCenter.Instance.SendToMsg (new MsgBaseObject ((ushort)MsgIdConst.ADDSOUNDMATCH, "button", 1f));

	}

	void BTN2(){
		chapter2.gameObject.SetActive (true);
		allBack.gameObject.SetActive (true);
		MsgCenter.Instance.SendToMsg (new MsgBaseObject ((ushort)MsgIdConst.ADDSOUNDMATCH, "button", 1f));

	}

	void BTN1(){
		chapter1.gameObject.SetActive (true);
		allBack.gameObject.SetActive (true);
		MsgCenter.Instance.SendToMsg (new MsgBaseObject ((ushort)MsgIdConst.ADDSOUNDMATCH, "button", 1f));

	}


	/// <summary>
	/// Each Chapter handler shows the stored PvE panel, then sends REFRESHCHAPTERTHUMB with its
	/// chapter number, 1 to 8. If ADDPVEUIBASE has not arrived, PveUbase is null and Show throws
	/// before the message is sent.
	/// </summary>
	void Chapter8(){
		PveUbase.Show ();
		SendMsg (new MsgBaseObject ((ushort)MsgIdConst.REFRESHCHAPTERTHUMB, 8));

	}

	void Chapter7(){
		PveUbase.Show ();
		SendMsg (new MsgBaseObject ((ushort)MsgIdConst.REFRESHCHAPTERTHUMB, 7));

	}

	void Chapter6(){
		PveUbase.Show ();
		SendMsg (new MsgBaseObject ((ushort)MsgIdConst.REFRESHCHAPTERTHUMB, 6));

	}

	void Chapter5(){
		PveUbase.Show ();
		SendMsg (new MsgBaseObject ((ushort)MsgIdConst.REFRESHCHAPTERTHUMB, 5));

	}

	void Chapter4(){
		PveUbase.Show ();
		SendMsg (new MsgBaseObject ((ushort)MsgIdConst.REFRESHCHAPTERTHUMB, 4));

	}


	void Chapter3(){
		PveUbase.Show ();
		SendMsg (new MsgBaseObject ((ushort)MsgIdConst.REFRESHCHAPTERTHUMB, 3));

	}

	void Chapter2(){
		PveUbase.Show ();
		SendMsg (new MsgBaseObject ((ushort)MsgIdConst.REFRESHCHAPTERTHUMB, 2));

	}

	void Chapter1(){
		PveUbase.Show ();
		SendMsg (new MsgBaseObject ((ushort)MsgIdConst.REFRESHCHAPTERTHUMB, 1));

	}

	void Btn3(){
		SendMsg (new MsgBaseObject ((ushort)MsgIdConst.UPLEVEL, 3,50));
	}

	void Btn2(){
		SendMsg (new MsgBaseObject ((ushort)MsgIdConst.UPLEVEL, 2,100000));
	}

	/// <summary>
	/// Sends UPLEVEL with a fixed pair of integers; this method only passes them on.
	/// </summary>
	void Btn1(){
		SendMsg (new MsgBaseObject ((ushort)MsgIdConst.UPLEVEL, 1,1000000));
	}

	void Type3(){
		currentType = type.intellect;
		PlayerManager.Instance.SetBodyNum ((int)currentType);
		ShowRoleIntro ((int)currentType);
		MsgCenter.Instance.SendToMsg (new MsgBaseObject ((ushort)MsgIdConst.ADDSOUNDMATCH, "button", 1f));
	}

	void Type2(){
		currentType = type.agility;
		PlayerManager.Instance.SetBodyNum ((int)currentType);
		ShowRoleIntro ((int)currentType);
		MsgCenter.Instance.SendToMsg (new MsgBaseObject ((ushort)MsgIdConst.ADDSOUNDMATCH, "button", 1f));
	}

	/// <summary>
	/// The three Type handlers differ only in the enum value. currentType is set first, then the
	/// same int goes to SetBodyNum, ShowRoleIntro and, through it, ShowBodyRotate.
	/// </summary>
	void Type1(){
		currentType = type.power;
		PlayerManager.Instance.SetBodyNum ((int)currentType);
		ShowRoleIntro ((int)currentType);
		MsgCenter.Instance.SendToMsg (new MsgBaseObject ((ushort)MsgIdConst.ADDSOUNDMATCH, "button", 1f));
	}

	/// <summary>
	/// Looks up the AbilitySheet row keyed by the type number, sets a fixed label for the three
	/// known types, and fills the detail text and stars from the row before starting the slot
	/// animation. Any other number leaves the label unchanged.
	/// </summary>
	void ShowRoleIntro(int roletype){
		AbilitySheet role = AbilitySheet.Get (roletype.ToString());
		if (roletype == (int)type.power) {
			roleType.text = "力量型";

		} else if (roletype == (int)type.agility){
			roleType.text = "敏捷性";

		}else if (roletype == (int)type.intellect){
			roleType.text = "智力型";

		}
		roleDetal.text = role.Info;
		ShowRoleStar (role.Info2);
		ShowBodyRotate (roletype);
	}


	/// <summary>
	/// Maps 1 to type1 and 2 to type2; every other value, including 0, falls through to type3.
	/// </summary>
	Transform getButton(int roletype){
		if (roletype == (int)type.power) {
			return type1.transform;
		} else if (roletype == (int)type.agility){
			return type2.transform;
		}
		return type3.transform;
	}

	/// <summary>
	/// Expects num to hold at least three counts, for starAtt, starDef and starAct in that order.
	/// Each count lights that many images from the start of its grid; a count larger than its grid
	/// throws. Example: {3,2,4} lights starAtt[0..2], starDef[0..1] and starAct[0..3].
	/// </summary>
	void ShowRoleStar(int[] num){
		ClearStar ();
		for (int i = 0; i < num [0]; i++) {
			starAtt [i].gameObject.SetActive (true);
		}
		for (int j = 0; j < num [1]; j++) {
			starDef [j].gameObject.SetActive (true);
		}
		for (int k = 0; k < num [2]; k++) {
			starAct [k].gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Loops over starAct's length and indexes all three arrays with it, so the three grids are
	/// expected to hold the same number of images.
	/// </summary>
	void ClearStar(){
		for (int i = 0; i < starAct.Length; i++) {
			starAct [i].gameObject.SetActive (false);
			starAtt [i].gameObject.SetActive (false);
			starDef [i].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Classifies the chosen button by local x into three slots: centre (-10 to 10), left (-341 to
	/// -321) and right (321 to 341). If the button is already in the centre slot, the method does
	/// nothing, so ShowChoose is not called and the highlight stays as it is. A button outside all
	/// three ranges, for example mid-animation, also starts no animation.
	/// </summary>
	void ShowBodyRotate(int body){
		if (body == (int)type.power) {
			if (type1.transform.localPosition.x<10f&&type1.transform.localPosition.x>-10f) {
				return;
			}
			// Left-slot case. Example: power chosen with type1 at x -330. type1 gets (bPos2,
			// bPos1), type2 gets (bPos3, bPos2) and type3 gets (bPos1, bPos3). The three pairs use
			// each captured position once as the first argument and once as the second.
			if (type1.transform.localPosition.x<-321&&type1.transform.localPosition.x>-341) {
				Bezier.SetSlerp (type1.gameObject, bPos2, bPos1, -40f, 0.5f, true, () => {
					ShowChoose (body);
					// Every completion callback lights the chosen highlight and forces z back to 0
					// on all three buttons, so whichever animation completes leaves the same final
					// state.
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
				Bezier.SetSlerp (type2.gameObject, bPos3, bPos2, 60f , 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
				Bezier.SetSlerp (type3.gameObject, bPos1, bPos3, -40f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
			} else if (type1.transform.localPosition.x<341&&type1.transform.localPosition.x>321) {
				Bezier.SetSlerp (type1.gameObject, bPos3, bPos1, -40f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
				Bezier.SetSlerp (type2.gameObject, bPos1, bPos2, -40f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
				Bezier.SetSlerp (type3.gameObject, bPos2, bPos3, 60f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
			}
		} else if (body == (int)type.agility) {
			// Same rule as the power branch, with the buttons rotated one place: type2 gets
			// type1's pairs, type3 gets type2's pairs and type1 gets type3's pairs.
			if (type2.transform.localPosition.x<10f&&type2.transform.localPosition.x>-10f) {
				return;
			}
			if (type2.transform.localPosition.x<-321&&type2.transform.localPosition.x>-341) {
				Bezier.SetSlerp (type2.gameObject, bPos2, bPos1, -40f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
				Bezier.SetSlerp (type3.gameObject, bPos3, bPos2, 60f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
				Bezier.SetSlerp (type1.gameObject, bPos1, bPos3, -40f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
			} else if (type2.transform.localPosition.x<341&&type2.transform.localPosition.x>321) {
				Bezier.SetSlerp (type2.gameObject, bPos3, bPos1, -40f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
				Bezier.SetSlerp (type3.gameObject, bPos1, bPos2, -40f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
				Bezier.SetSlerp (type1.gameObject, bPos2, bPos3, 60f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
			}
		} else if (body == (int)type.intellect) {
			// Same rule again, rotated two places: type3 gets type1's pairs, type1 gets type2's
			// pairs and type2 gets type3's pairs.
			if (type3.transform.localPosition.x<10f&&type3.transform.localPosition.x>-10f) {
				return;
			}
			if (type3.transform.localPosition.x<-321&&type3.transform.localPosition.x>-341) {
				Bezier.SetSlerp (type3.gameObject, bPos2, bPos1, -40f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
				Bezier.SetSlerp (type1.gameObject, bPos3, bPos2, 60f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
				Bezier.SetSlerp (type2.gameObject, bPos1, bPos3, -40f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
			} else if (type3.transform.localPosition.x<341&&type3.transform.localPosition.x>321) {
				Bezier.SetSlerp (type3.gameObject, bPos3, bPos1, -40f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
				Bezier.SetSlerp (type1.gameObject, bPos1, bPos2, -40f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
				Bezier.SetSlerp (type2.gameObject, bPos2, bPos3, 60f, 0.5f, true, () => {
					ShowChoose (body);
					type1.transform.localPosition = new Vector3 (type1.transform.localPosition.x, type1.transform.localPosition.y, 0);
					type2.transform.localPosition = new Vector3 (type2.transform.localPosition.x, type2.transform.localPosition.y, 0);
					type3.transform.localPosition = new Vector3 (type3.transform.localPosition.x, type3.transform.localPosition.y, 0);
				});
			}
		}
	}

	/// <summary>
	/// Lights only the highlight for the given type, then hides bodyMask. A value outside 1 to 3
	/// leaves the highlights unchanged but still hides the mask.
	/// </summary>
	void ShowChoose(int roletype){
		if (roletype == (int)type.power) {
			choose1.gameObject.SetActive (true);
			choose2.gameObject.SetActive (false);
			choose3.gameObject.SetActive (false);
		} else if (roletype == (int)type.agility) {
			choose1.gameObject.SetActive (false);
			choose2.gameObject.SetActive (true);
			choose3.gameObject.SetActive (false);
		}else if (roletype == (int)type.intellect) {
			choose1.gameObject.SetActive (false);
			choose2.gameObject.SetActive (false);
			choose3.gameObject.SetActive (true);
		}
		bodyMask.SetActive (false);
	}


	/// <summary>
	/// Accepts a name only if it is not empty and StringUtil.GetTextLength gives 6 to 12 inclusive:
	/// 5 is rejected, 6 and 12 pass, 13 is rejected. On success it sends CHANGENAME with the type
	/// number and the name. The chooser is not hidden here; that happens when SHOWCHOOSEIMAE
	/// arrives.
	/// </summary>
	void Sure(){
		if (inputName.text != string.Empty && StringUtil.GetTextLength(inputName.text) <=12 && StringUtil.GetTextLength(inputName.text)>=6) {
			SendMsg (new MsgBaseObject ((ushort)MsgIdConst.CHANGENAME, (int)currentType,inputName.text));
		} else {
			UIManager.Instance.ShowText (UIWidth.ShowText,null,"角色昵称不符合要求");
		}
		// Plays on every press, whether or not the name was accepted.
		MsgCenter.Instance.SendToMsg (new MsgBaseObject ((ushort)MsgIdConst.ADDSOUNDMATCH, "close", 1f));
	}

	/// <summary>
	/// A body type of 0 means no role has been chosen yet, so the chooser is shown; any other value
	/// hides it.
	/// </summary>
	void JudgeIsFirst(){
		if (PlayerManager.Instance.currentBodyType == 0) {
			firstChoose.gameObject.SetActive (true);
		}else{
			firstChoose.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Writes "1" to the FirstPlay file in the resource folder, shows the FirstPlay widget at the
	/// centre at unit scale, sends HIDENYINDAO with 1, and sets isFirstPlayInUI on PlayerManager.
	/// </summary>
	void StartFirstPlay(){
		FileReadWrite.WriteFile ("1", "FirstPlay", GameManager.Instance.ResourceFolder);
		GameObject Uibase =	UIManager.Instance.ShowWidth (UIWidth.FirstPlay,null);
		Uibase.transform.localPosition = Vector3.zero;
		Uibase.transform.localScale = Vector3.one;
		SendMsg (new MsgBaseObject ((ushort)MsgIdConst.HIDENYINDAO, 1));
		PlayerManager.Instance.isFirstPlayInUI = true;
	}

	/// <summary>
	/// If the screen is destroyed before its coroutine starts, msgIds is still null. In that case
	/// neither unregistration nor ClearAll runs.
	/// </summary>
	void OnDestroy(){
		if (msgIds != null) {
			UnRegistSelf(this,msgIds);
			EffectManager.Instance.ClearAll ();
		}
	}

}
