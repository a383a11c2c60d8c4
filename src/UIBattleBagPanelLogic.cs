using UnityEngine.UI;

/// <summary>
/// The battle bag. Its left and right hand icons are shared, so the battle views can read which
/// hand is free (alpha 0) and show the same sprites.
/// </summary>
public class UIBattleBagPanelLogic : UIBase
{
    public static Image left;
    public static Image right;

    public override void OnAwake()
    {
        left = transform.Find("left").GetComponent<Image>();
        right = transform.Find("right").GetComponent<Image>();
    }
}
