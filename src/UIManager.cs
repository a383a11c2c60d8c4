using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manager of the UI block. Panels (UIEnum) and widgets (UIWidth) are prefabs named after the
/// enum member, loaded through AssetBundleManager and placed under "Canvas". A panel is made once
/// and shown again on later calls; a widget is made anew each time. In WebBundle mode the object
/// arrives later through action and the call returns null.
/// </summary>
public class UIManager : ManagerBase
{
    public static UIManager Instance;
    private Dictionary<UIEnum, GameObject> modules = new Dictionary<UIEnum, GameObject>();
    private Dictionary<string, GameObject> registered = new Dictionary<string, GameObject>();

    void Awake()
    {
        Instance = this;
    }

    public void SendMsg(MsgBase msg)
    {
        if (msg.GetManager() == ManagerId.UIManager)
        {
            ProcessEvent(msg);
        }
        else
        {
            MsgCenter.Instance.SendToMsg(msg);
        }
    }

    public GameObject ShowModule(UIEnum module, Action<GameObject> action = null)
    {
        GameObject go;
        // A destroyed panel (scene change) compares equal to null and is made again.
        if (modules.TryGetValue(module, out go) && go != null)
        {
            go.SetActive(true);
            if (action != null) action(go);
            return go;
        }
        go = Load(module.ToString(), action);
        modules[module] = go;
        return go;
    }

    public GameObject ShowWidth(UIWidth width, Action<GameObject> action = null)
    {
        return Load(width.ToString(), action);
    }

    /// <summary>
    /// Shows a floating notice (a UIShowText widget) at target, or at the canvas centre.
    /// </summary>
    public void ShowText(UIWidth width, Action<GameObject> action, string text, Transform target = null)
    {
        ShowWidth(width, (go) =>
        {
            if (target != null) go.transform.position = target.position;
            go.GetComponent<UIShowText>().Init(text);
            if (action != null) action(go);
        });
    }

    /// <summary>
    /// dpsPreName names the panel that uses the sprite, so its pack is released with the panel.
    /// </summary>
    public Sprite ShowSprite(string bundleName, string spriteName, string dpsPreName, Action<Sprite> action = null)
    {
        if (GameManager.Instance.LoadType == LoadResounceType.WebBundle)
        {
            AssetBundleManager.Instance.LoadWebSprite(bundleName, spriteName, dpsPreName, action);
            return null;
        }
        Sprite sprite = AssetBundleManager.Instance.ShowSprite(bundleName, spriteName, dpsPreName);
        if (action != null) action(sprite);
        return sprite;
    }

    /// <summary>
    /// Flies obj along an arc of the given height to target (an item picked up flying to the bag
    /// or the head icon), then calls action.
    /// </summary>
    public void SetTweenFly(GameObject obj, Transform target, int height, bool isMine, int type, Action action)
    {
        Bezier.SetSlerp(obj, obj.transform.position, target.position, height, 0.5f, true, action);
    }

    public void RegistGameObject(string name, GameObject go)
    {
        registered[name] = go;
    }

    public void UnRegistGameObject(string name)
    {
        registered.Remove(name);
    }

    private GameObject Load(string name, Action<GameObject> action)
    {
        if (GameManager.Instance.LoadType == LoadResounceType.WebBundle)
        {
            AssetBundleManager.Instance.LoadWebPanel(name, action);
            return null;
        }
        GameObject go = AssetBundleManager.Instance.ShowPanel(name);
        if (go != null && action != null) action(go);
        return go;
    }
}
