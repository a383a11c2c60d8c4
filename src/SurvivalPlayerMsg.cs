/*
 * Drives one player slot in a survival room. InitPos looks up the skeleton, wing, chat bubble and
 * name children, and it must run before the other methods. Show records the player's uid, shows
 * the name and rebuilds the look from the equipped items, loading a wing skeleton only when one is
 * worn and resizing the slot for body type 1. ShowChat displays a bubble and starts a SetInterval
 * whose callback hides it, and Clear hides the whole slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class SurvivalPlayerMsg:MonoBehaviour {
    /// <summary>
    /// The uid of the player last shown, set by Show; Clear does not reset it.
    /// </summary>
    public int id;
    SkeletonGraphic player,wings;
    Image chatImg;
    Text roleName,chatText;

    public void InitPos (Transform textCamera, Transform picPos) {
        player = transform.Find ("player").GetComponent<SkeletonGraphic>();
        wings = transform.Find ("wings").GetComponent<SkeletonGraphic>();
        chatImg = transform.Find ("ChatGrid").GetComponent<Image> ();
        roleName = transform.Find ("name").GetComponent<Text> ();
        chatText = transform.Find ("ChatGrid/chatText").GetComponent<Text> ();
    }

    public void Show (protobuf.RoomStatus roomer, SkeletonDataAsset wing) {   
        id = roomer.uid;
        gameObject.SetActive (true);
        roleName.gameObject.SetActive (true);
        roleName.text = roomer.nickname;
        ShowEqu (roomer.items, roomer.body, wing);
    }
    //设置形象
    public void SetData (SkeletonDataAsset ass) {
        player.skeletonDataAsset = ass;
    }

    void ShowEqu (List<protobuf.Item> items, int body, SkeletonDataAsset wing) {
        List<protobuf.Item> equNew = new List<protobuf.Item> ();
        int wingsId = 0;
        // Only items at pos 5 or 6 are passed on, and a pos 6 item also supplies the wing gid. If
        // several pos 6 items are present, the last one wins.
        for (int i = 0; i < items.Count; i++) {
            if (items[i].pos == 5) {
                equNew.Add (items[i]);
            }
            else if(items[i].pos == 6) {
                equNew.Add (items[i]);
                wingsId = items[i].gid;
            }
        }
        // The skeleton is rebuilt before the head is cleared and the equipment applied, so those
        // changes land on a fresh instance.
        player.Initialize (true);
        AnimationManager.Instance.ClearHead (player);
        AnimationManager.Instance.SetMyWeapon (equNew, player, body, null, false);
        // Idle starts only when a skeleton asset has been assigned, for example through SetData.
        if (player.skeletonDataAsset != null)
            player.AnimationState.SetAnimation (0, "idle_1_0_1_1", true);
        if (wingsId != 0) {
            wings.skeletonDataAsset = wing;
            wings.Initialize (true);
            wings.Update ();
            // The animation name is built from the wing gid; for example, gid 1702 gives
            // chi2_idle_1_0_1_1.
            wings.AnimationState.SetAnimation (0, "chi" + GetActId(wingsId) + "_idle_1_0_1_1", true);
            wings.gameObject.SetActive (true);
        }else {
            // With no wing worn the asset is cleared, so a reused slot does not keep the previous
            // player's wing.
            wings.skeletonDataAsset = null;
            wings.gameObject.SetActive (false);
        }
        // Body 1 enlarges the slot to 1.3 and shrinks the bubble and name to 0.77, so they end
        // near normal size (1.3 × 0.77 ≈ 1.0). The name also sits at y -34 instead of -44.1.
        if (body == 1) {
            transform.localScale = new Vector3 (1.3f, 1.3f, 1f);
            chatImg.transform.localScale = new Vector3 (0.77f, 0.77f, 1f);
            roleName.transform.localScale = new Vector3 (0.77f, 0.77f,1f);
            roleName.transform.localPosition = new Vector3 (roleName.transform.localPosition.x,-34,roleName.transform.localPosition.z);
        } else {
            transform.localScale = Vector3.one;
            chatImg.transform.localScale = Vector3.one;
            roleName.transform.localScale = Vector3.one;
            roleName.transform.localPosition = new Vector3 (roleName.transform.localPosition.x, -44.1f, roleName.transform.localPosition.z);
        }
    }
    /// <summary>
    /// A fixed lookup from wing gid to animation suffix; any gid not listed gets "1".
    /// </summary>
    string GetActId(int id) {
        if (id == 1701) {
            return "3";
        }
        else if (id == 1702) {
            return "2";
        }
        else if (id == 1703) {
            return "1";
        }
        else if (id == 1704) {
            return "9";
        }
        else if (id == 1601) {
            return "5";
        }
        else if (id == 1602) {
            return "4";
        }
        else if (id == 1651) {
            return "6";
        }
        else if (id == 1652) {
            return "7";
        }
        else if (id == 1653) {
            return "8";
        }else
            return "1";
    }

    //清空
    public void Clear () {
        chatImg.gameObject.SetActive (false);
        roleName.gameObject.SetActive (false);
        chatText.gameObject.SetActive (false);
        gameObject.SetActive (false);
    }

    public void ShowChat (string chatMsg) {
        // A timer left from an earlier message is destroyed first, so it cannot hide the new text
        // early. Either branch then shows the bubble and starts a fresh SetInterval with 15.
        if (gameObject.GetComponent<SetInterval> ()) {
            Destroy (gameObject.GetComponent<SetInterval> ());
            chatText.gameObject.SetActive (true);
            chatImg.gameObject.SetActive (true);
            chatText.text = chatMsg;
            gameObject.AddComponent<SetInterval> ().StartFun (15, () => {
                chatText.gameObject.SetActive (false);
                chatImg.gameObject.SetActive (false);
                chatText.text = string.Empty;
            });
        } else {
            chatText.gameObject.SetActive (true);
            chatImg.gameObject.SetActive (true);
            chatText.text = chatMsg;
            gameObject.AddComponent<SetInterval> ().StartFun (15, () => {
                chatText.gameObject.SetActive (false);
                chatImg.gameObject.SetActive (false);
                chatText.text = chatMsg;
            });
        }
    }
}
