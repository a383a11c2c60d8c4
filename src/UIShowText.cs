/*
 * Shows a floating message that moves its text to local Y 100 over one second, fades to
 * transparent over 1.5 seconds, then destroys itself.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIShowText : MonoBehaviour
{

    Text msg;

    public void Init(string str)
    {
        msg = transform.Find("Text").GetComponent<Text>();
        msg.text = str;

        msg.transform.DOLocalMoveY(100f, 1f).OnComplete(() =>
        {
            msg.DOColor(new Color(1, 1, 1, 0), 1.5f).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        });
    }

}
