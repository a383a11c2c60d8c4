/*
 * BattleStartMone runs a three-beat countdown. Init finds the Number1 to Number3 texts and the
 * "321" holder. It parents a freshly shown "321" effect under the holder, moves everything to
 * numPos, and hides the effect. It then starts three SetInterval timers with 0.1, 1.6 and 3.1
 * seconds, 1.5 seconds apart to match the fades. On each beat one number is enlarged and faded,
 * the effect is replayed, and message 24011 is sent.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Type = System.Type;

public class BattleStartMone : MonoBehaviour
{

    private Text Num1, Num2, Num3;
    private GameObject effect;
    void Start()
    {
    }

    public void Init(Vector3 numPos, Action action)
    {
        Num1 = transform.Find("Number1").GetComponent<Text>();
        Num2 = transform.Find("Number2").GetComponent<Text>();
        Num3 = transform.Find("Number3").GetComponent<Text>();
        effect = transform.Find("321").gameObject;
        GameObject obj = EffectManager.Instance.ShowEffect("321", string.Empty, -1f);
        obj.transform.SetParent(effect.transform);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        Num1.transform.localPosition = numPos;
        Num2.transform.localPosition = numPos;
        Num3.transform.localPosition = numPos;
        effect.transform.localPosition = numPos;
        // The effect stays hidden until the first beat re-enables it.
        effect.gameObject.SetActive(false);
        Num1.gameObject.AddComponent<SetInterval>().StartFun(0.1f, () =>
       {

           // The first beat animates Num3, the second Num2 and the third Num1, so the numbers are
           // shown in descending order.
           Num3.transform.DOScale(new Vector3(2f, 2f, 1f), 0.1f);
           Num3.DOColor(new Color(1, 1, 1, 0), 1.5f);
           effect.gameObject.SetActive(false);
           // Turning the effect off and then on re-enables it on every beat.
           effect.gameObject.SetActive(true);
           MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011, "pvpready", 1f));
       });
        Num2.gameObject.AddComponent<SetInterval>().StartFun(1.6f, () =>
       {
           Num2.transform.DOScale(new Vector3(2f, 2f, 1f), 0.1f);
           Num2.DOColor(new Color(1, 1, 1, 0), 1.5f);
           effect.gameObject.SetActive(false);
           effect.gameObject.SetActive(true);
           MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011, "pvpready", 1f));
       });
        Num3.gameObject.AddComponent<SetInterval>().StartFun(3.1f, () =>
       {
           Num1.transform.DOScale(new Vector3(2f, 2f, 1f), 0.1f);
           effect.gameObject.SetActive(false);
           effect.gameObject.SetActive(true);
           MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011, "pvpready", 1f));
           // Only this last fade's completion calls action, so the caller is told once the whole
           // countdown has faded.
           Num1.DOColor(new Color(1, 1, 1, 0), 1.5f).OnComplete(() =>
           {
               if (action != null)
               {
                   action();
               }
           });
       });
    }


    private void OnDestroy()
    {
    }
}
