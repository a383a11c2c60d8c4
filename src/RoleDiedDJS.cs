/*
 * Hides a "Died" child at Start and lets callers show it again and set the fill of the first Image
 * found on it or its children.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleDiedDJS : MonoBehaviour {
    public Image died;
    public GameObject my;
    // Use this for initialization
    void Start () {
        my= transform.Find("Died").gameObject;
        died = my.GetComponentInChildren<Image>();
        SetActive(false);
    }
	
    public void SetActive(bool isTrue)
    {
        my.SetActive(isTrue);
    }
    public void SetDiedAmount(float amount)
    {
        died.fillAmount = amount;
    }
}
