/*
 * Wires the back button to clear animations, effects and music, then reset the network connection.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDisconnect : MonoBehaviour
{
    private Button goback;

    void Start()
    {
        goback = transform.Find("back").GetComponent<Button>();
        goback.onClick.AddListener(() =>
        {
            AnimationManager.Instance.ClearAll();
            EffectManager.Instance.ClearAll();
            MusicManager.Instance.ClearAll();
            NetWorkManager.Instance.DisposeResetConnet();
        });
    }
}
