/*
 * Shows the 3V3 loading screen: one panel per player, split into the local player's subteam and
 * the rest, each with a percentage counter that pauses until that player's load message arrives.
 * Init builds a two-step RoleAction per player, keyed by uid; the ROLELOAD message marks the
 * matching action loaded, which lets the first step's poller release the second step to count up
 * to 100%. CLOSE3V3INFO starts a two-second timer that switches the camera, asks for the battle
 * result, removes this screen and starts the battle. OnAwake must run first, since it finds and
 * hides the six panels and registers both message ids.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 3V3战斗加载界面
/// </summary>
public class BattleLoading_3V3 : UIBase
{
    /// <summary>
    /// Three panel slots per side, filled in the order roleList yields its players.
    /// </summary>
    private GameObject[] my = new GameObject[3];
    private GameObject[] enemy = new GameObject[3];

    /// <summary>
    /// Keyed by player uid; Add throws on a repeated uid, so each player may appear once in the
    /// list given to Init.
    /// </summary>
    public Dictionary<int, RoleAction> roleAction = new Dictionary<int, RoleAction>();
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            case MsgText.CLOSE3V3INFO:
                // Unity's Destroy takes effect at the end of the frame, so the BEGINBATTLE message
                // after it is still sent from this callback.
                this.gameObject.AddComponent<SetInterval>().StartFun(2.0f, delegate ()
                {
                    SendMsg(new MsgBaseObject((ushort)MsgText.SHOWTERRIANCAMERA, "0019"));

                    SendMsg(new MsgBase((ushort)MsgText.BATTLERESULT));

                    GameObject.Destroy(this.gameObject);

                    SendMsg(new MsgBase((ushort)MsgText.BEGINBATTLE));
                });

                break;
            case MsgText.ROLELOAD:
                MsgBaseObject info = (MsgBaseObject)msg;
                int id = (int)info.data;
                Debuger.Log("加载id:" + id);
                // An id with no entry is only logged, so a load message for an unknown player
                // moves no counter.
                if (roleAction.ContainsKey(id))
                {
                    roleAction[id].IsLoad = true;
                }
                else
                {
                    Debuger.Log("查找不到id:" + id);
                }
                break;
        }
    }

    public override void OnAwake()
    {
        my[0] = transform.Find("My/bg/1").gameObject;
        my[1] = transform.Find("My/bg/2").gameObject;
        my[2] = transform.Find("My/bg/3").gameObject;
        enemy[0] = transform.Find("Enemy/bg/1").gameObject;
        enemy[1] = transform.Find("Enemy/bg/2").gameObject;
        enemy[2] = transform.Find("Enemy/bg/3").gameObject;

        my[0].SetActive(false);
        my[1].SetActive(false);
        my[2].SetActive(false);
        enemy[0].SetActive(false);
        enemy[1].SetActive(false);
        enemy[2].SetActive(false);

        // OnDestroy unregisters this same array, and ProcessEvent handles exactly these two ids.
        msgIds = new ushort[]{
             MsgText.CLOSE3V3INFO,
             MsgText.ROLELOAD
        };

        RegistSelf(this, msgIds);
        Init(PlayerManager.Instance.roleInfoList);
    }

    public void Init(Dictionary<int, protobuf.WarUser> roleList)
    {
        int myAdd = 0;
        int enemyAdd = 0;
        // The local player's entry decides the sides: every player sharing its subteam, the local
        // player included, goes to My.
        protobuf.WarUser temp = roleList[PlayerManager.Instance.user.id];
        if (temp != null)
        {
            foreach (protobuf.WarUser web in roleList.Values)
            {
                if (web.subteam == temp.subteam)
                {
                    my[myAdd].SetActive(true);
                    if (myAdd < my.Length)
                    {
                        SetName(my[myAdd], web.nickname);
                    }

                    int pross = 0;
                    GameObject go = my[myAdd];
                    int id = web.uid;

                    // Unity's integer Range excludes the upper bound, so the counter pauses
                    // somewhere from 70 to 89 percent.
                    int startAnime = UnityEngine.Random.Range(70, 90);
                    RoleAction loading = new RoleAction();
                    // Step one ticks pross every 0.05 s for startAnime counts, e.g. 80 counts show
                    // 1% to 80%, then starts the poller that waits for IsLoad.
                    loading.AddRoleQueue(delegate ()
                    {
                        this.gameObject.AddComponent<SetInterval>().StartFunCount(0, startAnime, 0.05f, delegate ()
                        {
                            pross++;
                            SetProcess(go, pross);
                        }, delegate ()
                        {
                            // Once at that point, it checks every 0.02 s, with no time limit, whether the
                            // load message came, and only then goes to the next step.
                            this.gameObject.AddComponent<SetInterval>().StartFun(0, Mathf.Infinity, 0.02f, delegate ()
                            {
                                if (loading.IsLoad)
                                {
                                    loading.IsQue = true;
                                    loading.DeplayQueue();
                                }
                            });
                        });

                    });

                    // Step two is given 100 - startAnime counts and increments startAnime itself,
                    // so from 80 the label goes 81% up to 100%.
                    loading.AddRoleQueue(delegate ()
                    {
                        this.gameObject.AddComponent<SetInterval>().StartFunCount(0, 100 - startAnime, 0.05f, delegate ()
                        {
                            startAnime++;
                            SetProcess(go, startAnime);
                        });
                    });
                    roleAction.Add(id, loading);
                    // This first DeplayQueue starts step one at once; step two runs only after the
                    // poller sees IsLoad and calls DeplayQueue again.
                    loading.DeplayQueue();
                    myAdd++;
                }
                else
                {
                    // The same two steps as above, for players whose subteam differs from the
                    // local player's.
                    enemy[enemyAdd].SetActive(true);
                    if (enemyAdd < enemy.Length)
                    {
                        SetName(enemy[enemyAdd], web.nickname);
                    }

                    int pross = 0;
                    GameObject go = enemy[enemyAdd];
                    int id = web.uid;
                    int startAnime = UnityEngine.Random.Range(70, 90);
                    RoleAction loading = new RoleAction();
                    loading.AddRoleQueue(delegate ()
                    {
                        this.gameObject.AddComponent<SetInterval>().StartFunCount(0, startAnime, 0.05f, delegate ()
                        {
                            pross++;
                            SetProcess(go, pross);
                        }, delegate ()
                        {
                            this.gameObject.AddComponent<SetInterval>().StartFun(0, Mathf.Infinity, 0.02f, delegate ()
                            {
                                if (loading.IsLoad)
                                {
                                    loading.IsQue = true;
                                    loading.DeplayQueue();
                                }
                            });
                        });

                    });

                    loading.AddRoleQueue(delegate ()
                    {
                        this.gameObject.AddComponent<SetInterval>().StartFunCount(0, 100 - startAnime, 0.05f, delegate ()
                        {
                            startAnime++;
                            SetProcess(go, startAnime);
                        });
                    });
                    roleAction.Add(id, loading);
                    loading.DeplayQueue();
                    enemyAdd++;
                }
            }
        }

    }

    public void SetProcess(GameObject obj, int process)
    {
        // Needs a child named process with a Text component; the value is shown with a percent
        // sign.
        obj.transform.Find("process").GetComponent<Text>().text = process.ToString() + "%";
    }

    public void SetName(GameObject obj, string name)
    {
        obj.transform.Find("Name").GetComponent<Text>().text = name;
    }


    void OnDestroy()
    {
        // msgIds is set only in OnAwake, so the check skips unregistering when that never ran.
        if (msgIds != null)
            UnRegistSelf(this, msgIds);

    }
}
