using System.Collections;
using MVC;

/// <summary>
/// Base of the views. Awake calls OnAwake, where a view registers its msgIds with UIManager;
/// OnDestroy unregisters them. A view that declares its own Awake or OnDestroy replaces these.
/// </summary>
public class UIBase : MonoBase
{
    public ushort[] msgIds;

    private void Awake()
    {
        OnAwake();
    }

    public virtual void OnAwake()
    {
    }

    /// <summary>
    /// Loads what the view needs, then calls action. Runs as a coroutine (StartCoroutine).
    /// </summary>
    public virtual IEnumerator SynLoad(Action action = null)
    {
        if (action != null) action();
        yield break;
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Also called from OnDisable (UIPvpRoomAPrepare), when the object is already inactive.
    /// </summary>
    public virtual void Hide()
    {
        if (gameObject.activeSelf) gameObject.SetActive(false);
    }

    public override void ProcessEvent(MsgBase msg)
    {
    }

    public void RegistSelf(MonoBase mono, params ushort[] msgs)
    {
        UIManager.Instance.RegistMsg(mono, msgs);
    }

    public void UnRegistSelf(MonoBase mono, params ushort[] msgs)
    {
        UIManager.Instance.UnRegistMsg(mono, msgs);
    }

    public void SendMsg(MsgBase msg)
    {
        UIManager.Instance.SendMsg(msg);
    }

    private void OnDestroy()
    {
        if (msgIds != null) UnRegistSelf(this, msgIds);
    }
}
