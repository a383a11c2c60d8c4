/*
 * Shows the PvE battle loading screen, with one slot per teammate holding a name and a percentage.
 * Each slot runs a two-step queue: it counts to a random 70–89%, waits until message 2281 reports
 * that teammate's model as loaded, then counts on to 100%. Message 2280 closes the screen after a
 * two-second delay. Init relies on OnAwake having already looked up the slot objects and
 * registered for both messages.
 */
using cn.sharesdk.unity3d;
using DG.Tweening;
using protobuf;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleLoading_Pve : UIBase {

    /// <summary>
    /// Holds up to four teammate slots; teammates beyond the fourth get no slot.
    /// </summary>
    GameObject[] my = new GameObject[4];
    /// <summary>
    /// Progress queues keyed by teammate uid. Message 2281 looks up the uid here, so a uid that was
    /// never given a slot is only logged.
    /// </summary>
    public Dictionary<int, RoleAction> roleAction = new Dictionary<int, RoleAction>();
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            case 2280:
                // After 2 s, sends 24007 carrying "0019", which is one of the BGM names
                // SlgBattleView_Pve loads. It then sends 2016, destroys this screen and finally
                // sends 2060.
                gameObject.AddComponent<SetInterval>().StartFun(2, () => {
                    SendMsg(new MsgBaseObject(24007, "0019"));
                    SendMsg(new MsgBase(2016));
                    GameObject.Destroy(this.gameObject);
                    SendMsg(new MsgBase(2060));
                });
                break;
            case 2281: //角色模型加載
                {
                    MsgBaseObject mbo = (MsgBaseObject)msg;
                    int uid = (int)mbo.data;
                    Debuger.Log("加载id:"+uid);
                    if (roleAction.ContainsKey(uid))
                    {
                        roleAction[uid].IsLoad = true;
                    }
                    else {
                        Debuger.Log("查找不到id:"+uid);
                    }
                }
                break;
        }
  
    }
    
    public override void OnAwake()
    {
        my[0] = transform.Find("My/bg/1").gameObject;
        my[1] = transform.Find("My/bg/2").gameObject;
        my[2] = transform.Find("My/bg/3").gameObject;
        my[3] = transform.Find("My/bg/4").gameObject;
        my[0].SetActive(false);
        my[1].SetActive(false);
        my[2].SetActive(false);
        my[3].SetActive(false);
        msgIds = new ushort[]{ 2280, 2281
        };
        RegistSelf(this, msgIds);
        // Must run after the slot lookups above, since Init writes into those objects.
        Init(PlayerManager.Instance.roleInfoList);
    }
    public void Init(Dictionary<int, WarUser> roleList)
    {
        int index = 0;
        // Teammates are the entries whose subteam matches the local user's entry in the same
        // dictionary, so that entry itself also gets a slot.
        WarUser my_self= roleList[PlayerManager.Instance.user.id];
        if (my_self == null)
        {
            return;
        }

        WarUser role;
        foreach(var i  in roleList.Values )
        {
            role = i;
            if (role.subteam == my_self.subteam)
            {

                // Teammates beyond the available slots are skipped.
                if (index >= my.Length)
                {
                    break;
                }
                my[index].SetActive(true);
                if (index < my.Length)
                {
                    SetName(my[index], role.nickname);
                }

                int pross = 0;
                int uid = role.uid;
                GameObject go = my[index];
                // Example: count = 75 gives 75 ticks of 0.05 s (about 3.75 s) showing 1% to 75%.
                // After the load flag is set, 25 more ticks show 76% to 100%.
                int count = UnityEngine.Random.Range(70, 90);
                RoleAction loading = new RoleAction();
                loading.AddRoleQueue(() => {
                    gameObject.AddComponent<SetInterval>().StartFunCount(0, count, 0.05f, () =>
                    {//假裝加載
                        pross++;
                        SetProcess(go, pross);
                    }, () =>
                    {
                        // Polls every 0.02 s, with no time limit; if 2281 never arrives for this
                        // uid, the bar stays at the fake value.
                        gameObject.AddComponent<SetInterval>().StartFun(0f, Mathf.Infinity, 0.02f, () =>
                        {//真正加載
                            // Once 2281 has set IsLoad for this uid, this calls DeplayQueue a
                            // second time; the only other call is the one at registration.
                            if (loading.IsLoad)
                            {
                                loading.IsQue = true;
                                loading.DeplayQueue();
                            }
                        });
                    });
                });
                loading.AddRoleQueue(() =>
                {
                    gameObject.AddComponent<SetInterval>().StartFunCount(0f, 100 - count, 0.05f, () =>
                    {
                        // count is shared with the first step's closure and starts where pross
                        // stopped. The bar therefore continues from the fake value and ends at
                        // exactly 100.
                        count++;
                        SetProcess(go, (count));
                    }, null);
                });
                roleAction.Add(uid, loading);
                loading.DeplayQueue();

                index++;
                
                
            }
        }
    }
   
    public void SetProcess(GameObject obj,int process)
    {
        obj.transform.Find("process").GetComponent<Text>().text = process + "%";
    }
    public void SetName(GameObject obj, string name)
    {
        obj.transform.Find("Name").GetComponent<Text>().text = name;
    }

    void OnDestroy()
    {
        if (msgIds != null)
        {
                UnRegistSelf(this, msgIds);
        }
    }
}
