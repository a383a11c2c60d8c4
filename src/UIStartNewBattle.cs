/// <summary>
/// On Start, adds a BattleManager component here, then calls empty UIStartShow.
/// </summary>
public class UIStartNewBattle :UIBase {
    private void Start()
    {
        gameObject.AddComponent<BattleManager>();
        UIStartShow();
    }
    private void UIStartShow()
    {

    }
}
