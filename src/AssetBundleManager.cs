/*
 * Loads Unity asset bundles from the local resource folder or through WWW requests, places panel
 * prefabs under the scene's Canvas, looks up sprites by name, and unloads bundles once they have
 * no users left. A panel load reads the manifest bundle first, then loads and caches each
 * dependency the manifest lists, then loads the panel bundle itself. ShowPanel does this
 * synchronously, while LoadWebPanel chains three coroutines, each starting the next from its
 * callback. Bundles are cached in dictionaries keyed by name, and dpsAssetMgr and dpsSpriteMgr
 * record which panels use each dependency or sprite bundle, so UnLoadAll frees a bundle only when
 * its last user goes. Web panel loads, web sprite loads and unloads are queued, and Update starts
 * queued work only while the matching flag is true.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System;

/// <summary>
/// Awake stores the component in Instance, and the methods here reach the caches through Instance
/// rather than this, so they act on whichever manager ran Awake last.
/// </summary>
public class AssetBundleManager : ManagerBase
{
    public const string NULL = "";
    public const string PAN_BAG = "Panel_Bag";
    public const string ROLE_MODEN = "RoleModen";
    public const string BATTLE_FIELD = "Panel_UINewBattleField";
    public const string PANEL_ROLEBASE = "Panel_RoleBase";
    public const string PANEL_SHOP = "Panel_Shops";
    public const string SKILLICON = "SkillIcon";
    public const string ITEMSICON = "ItemIcon";
    public const string GOODS_ATLAS = "GoodsAtlas";
    public const string PANEL_PVE = "Panel_PveChoosRoom";
    public const string PANEL_PVP = "Panel_PvpRoomA";
    public const string BeingSingle_Res = "BeingSingle_Res";
    public static AssetBundleManager Instance;
    /// <summary>
    /// Transform of the scene object named "Canvas", found on the first panel instantiation and
    /// reused after that; Unity's null check is also true for a destroyed object, so a destroyed
    /// Canvas is looked up again.
    /// </summary>
    Transform t_Canvas = null;
    //------------------------------------------------------
    public Dictionary<string, AssetBundle> bundleMainfestMgr = new Dictionary<string, AssetBundle>();//存放资源包
    /// <summary>
    /// Panel bundles, keyed by the fileName given to LoadPrefabAssetByName or ShowWebAssetBundle;
    /// ShowSprite and WebSprite also search them for sprites.
    /// </summary>
    public Dictionary<string, AssetBundle> preBundleMgr = new Dictionary<string, AssetBundle>();//存放资源包
    /// <summary>
    /// Dependency bundles, keyed by the names the manifest returns. One entry is shared by every
    /// panel that lists it, and it is also searched as a sprite fallback.
    /// </summary>
    public Dictionary<string, AssetBundle> dpsBundleMgr = new Dictionary<string, AssetBundle>();//存放依赖资源包
    /// <summary>
    /// Maps a dependency name to the panels using it. A panel is appended once per load, so the
    /// list length works as a use count.
    /// </summary>
    public Dictionary<string, List<string>> dpsAssetMgr = new Dictionary<string, List<string>>();//存放依赖名
    /// <summary>
    /// Sprite bundles, keyed by bundle name; they are registered only when ShowSprite or WebSprite
    /// load a bundle that no cache had.
    /// </summary>
    public Dictionary<string, AssetBundle> spriteBundleMgr = new Dictionary<string, AssetBundle>();//存放图片资源包
    /// <summary>
    /// Maps a sprite bundle name to the distinct prefab names using it, so that UnLoadSpriteBundle
    /// can unload the bundle when its last user is removed.
    /// </summary>
    public Dictionary<string, List<string>> dpsSpriteMgr = new Dictionary<string, List<string>>();//存放图片资源包的使用者
    //--------------------------------------------
    RoleAction webSpriteAction = new RoleAction();//缓存web异步请求
    RoleAction webPanelAction = new RoleAction();//缓存web异步请求
    RoleAction unLoadAction = new RoleAction();//缓存等待释放
    /// <summary>
    /// A value of true means idle. WebSprite clears isSpriteLock while it runs, LoadWebPanel's
    /// queued action clears isPanelLock until its chain ends or fails, and UnLoadAll's action
    /// clears isUnLoad while it runs.
    /// </summary>
    bool isSpriteLock = true;
    bool isPanelLock = true;
    bool isUnLoad = true;
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Each frame, DeRoleQueue is called on every queue that has work and whose flag is true.
    /// Unloads also require isPanelLock, so they wait while a web panel chain is using the manifest
    /// and dependency bundles that UnLoadAll would unload.
    /// </summary>
    void Update()
    {
        if (unLoadAction.Que.Count > 0 && isUnLoad && isPanelLock)
        {
            unLoadAction.DeRoleQueue();
        }
        if (webSpriteAction.Que.Count > 0 && isSpriteLock)
        {
            webSpriteAction.DeRoleQueue();
        }
        if (webPanelAction.Que.Count > 0 && isPanelLock)
        {
            webPanelAction.DeRoleQueue();
        }
    }
    /// <summary>
    /// Returns true only when no unload action is running and none is queued. Pending web panel or
    /// sprite loads do not affect the result.
    /// </summary>
    public bool IsLoad()
    {
        if (isUnLoad && unLoadAction.Que.Count == 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Messages for ManagerId.AssetManager go to ProcessEvent; every other message is forwarded to
    /// MsgCenter.
    /// </summary>
    public void SendMsg(MsgBase msg)
    {
        if (msg.GetManager() == ManagerId.AssetManager)
        {
            ProcessEvent(msg);
        }
        else
        {
            MsgCenter.Instance.SendToMsg(msg);
        }
    }
    //------------------------------------------------------------------------------
    //-------------------   资源加载  -------------------------
    //------------------------------------------------------------------------------

    public GameObject ShowPanel(string bundleName)
    {
        // The manifest comes first because LoadDependenceAsset needs it to list the dependencies.
        // The dependencies are loaded before the panel so the prefab's references to them resolve
        // when it is instantiated.
        AssetBundleManifest mainfest = DownloadAssetBundleManifest();//资源包清单
        AssetBundle[] dpsBundle = LoadDependenceAsset(bundleName, mainfest);//加载依赖
        GameObject go = LoadPrefabAssetByName(bundleName, mainfest, dpsBundle);//对应对象的资源包
        return go;
    }
    /// <summary>
    /// 加载资源配置
    /// </summary>
    public IEnumerator LoadAssetBundleConfig(Action action = null)
    {
        // Yielding a plain value resumes the coroutine on the next frame, so the config bundle is
        // read one frame after the coroutine starts.
        yield return 1;
        // The config bundle is loaded with LoadFromFile and is neither cached nor unloaded here.
        // The callback runs only after Deserializer has taken the SerializableSet.
        AssetBundle bundle = AssetBundle.LoadFromFile(GameManager.Instance.ResourceFolder + "Config/SerializableSet");
        SerializableSet set = bundle.LoadAsset<SerializableSet>("SerializableSet");
        Deserializer.Deserialize(set);
        if (action != null)
        {
            action();
        }
    }
    /// <summary>
    /// Returns the first sprite named fileName, reading bundleName from the resource folder when no
    /// cache holds it. A non-empty dpsPreName records which prefab uses the bundle, so that
    /// UnLoadSpriteBundle can free it later.
    /// </summary>
    public Sprite ShowSprite(string bundleName, string fileName, string dpsPreName = "")
    {
        AssetBundle bundle = null;
        AssetBundle preBundle = Instance.GetAssetBundle(bundleName);
        AssetBundle spriteBundle = Instance.GetSpriteBundle(bundleName);
        if (preBundle != null)
        {
            bundle = preBundle;
        }
        // The sprite bundle is checked last, so it wins when the same name is both a panel bundle
        // and a sprite bundle.
        if (spriteBundle != null)
        {
            bundle = spriteBundle;
        }
        //---
        if (bundle == null)//没加载该资源包
        {
            // A freshly read bundle is registered in spriteBundleMgr whether or not the sprite is
            // found, so a miss does not read it again next time. A failed read yields an empty
            // byte array.
            string filePath = GameManager.Instance.ResourceFolder + bundleName;
            byte[] bytes = AssetFileStream(filePath);
            bundle = AssetBundle.LoadFromMemory(bytes);
            Sprite[] spriteArray = bundle.LoadAllAssets<Sprite>();
            for (int i = 0; i < spriteArray.Length; i++)
            {
                if (fileName == spriteArray[i].name)
                {
                    Instance.AddSpriteBundle(bundleName, bundle);//加入管理器----资源包
                    if (dpsPreName != string.Empty)
                    {
                        Instance.AddSpriteString(bundleName, dpsPreName);//加入管理器---资源关系
                    }
                    return spriteArray[i];
                }
            }
            Instance.AddSpriteBundle(bundleName, bundle);//加入管理器
            if (dpsPreName != string.Empty)
            {
                Instance.AddSpriteString(bundleName, dpsPreName);//加入管理器
            }
            return null;
        }
        // For a bundle that is already cached, no user is recorded. A miss falls back to every
        // dependency bundle and returns the first match in the dictionary's enumeration order.
        Sprite[] spriteArray1 = bundle.LoadAllAssets<Sprite>();
        for (int i = 0; i < spriteArray1.Length; i++)
        {
            if (fileName == spriteArray1[i].name)
            {
                return spriteArray1[i];
            }
        }
        Dictionary<string, AssetBundle> dpsMgr = Instance.GetDpsBundleMgr();
        foreach (AssetBundle ab in dpsMgr.Values)
        {
            Sprite[] spriteArray = ab.LoadAllAssets<Sprite>();
            for (int i = 0; i < spriteArray.Length; i++)
            {
                if (fileName == spriteArray[i].name)
                {
                    return spriteArray[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Each name is resolved through the single-name overload, and the array keeps the order of
    /// fileName. Names not found stay null, and dpsPreName is stored only once because
    /// AddSpriteString skips duplicates.
    /// </summary>
    public Sprite[] ShowSprite(string bundleName, string[] fileName, string dpsPreName = "")
    {
        Sprite[] spriteArray = new Sprite[fileName.Length];
        for (int i = 0; i < fileName.Length; i++)
        {
            spriteArray[i] = ShowSprite(bundleName, fileName[i], dpsPreName);
        }
        return spriteArray;
    }
    //----------------------------------------------------
    //--------------------加载资源包文件------------------
    //获取资源包
    public AssetBundleManifest DownloadAssetBundleManifest()
    {
        // The manifest bundle is read once from the file AssetsResources and cached. Later calls
        // load the AssetBundleManifest asset from the cached bundle.
        AssetBundle bundle = Instance.GetMainfestBundle("AssetBundleManifest");
        if (bundle == null)
        {
            byte[] bytes = AssetFileStream(GameManager.Instance.ResourceFolder + "AssetsResources");
            bundle = AssetBundle.LoadFromMemory(bytes);
            AssetBundleManifest manifest = bundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            Instance.AddMainfestBundle("AssetBundleManifest", bundle);
            return manifest;
        }
        AssetBundleManifest mainfest = bundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        return mainfest;
    }
    //2.读取资源包的依赖项(得到资源文件的绝对路径)
    public AssetBundle[] LoadDependenceAsset(string fileName, AssetBundleManifest manifest)
    {
        // GetAllDependencies returns indirect dependencies as well, so the whole chain is loaded.
        // GetLower leaves the name unchanged, so it must match the manifest's spelling exactly.
        string[] dps = manifest.GetAllDependencies(GetLower(fileName));
        AssetBundle[] dpsBundle = new AssetBundle[dps.Length];
        for (int j = 0; j < dpsBundle.Length; j++)
        {
            dpsBundle[j] = Instance.GetDpsBundle(dps[j]);
            if (dpsBundle[j] == null)//没加载依赖
            {
                string filePath = GameManager.Instance.ResourceFolder + dps[j];
                byte[] bytes = AssetFileStream(filePath);
                dpsBundle[j] = AssetBundle.LoadFromMemory(bytes);
                Instance.AddDpsBundle(dps[j], dpsBundle[j]);//加入管理器
            }
        }
        // fileName is recorded as a user of every dependency in dps, including ones that were
        // already cached, and UnLoadAll later counts these records.
        AddAssetAll(fileName, dpsBundle, dps);
        return dpsBundle;
    }
    /// <summary>
    /// Same loop as LoadDependenceAsset, except that the caller supplies the dependency names, the
    /// bundles are cached in EffectManager instead of here, and no user is recorded.
    /// </summary>
    public AssetBundle[] LoadEffectDependenceAsset(string fileName, AssetBundleManifest manifest, string[] dps)
    {
        AssetBundle[] dpsBundle = new AssetBundle[dps.Length];
        for (int j = 0; j < dpsBundle.Length; j++)
        {
            dpsBundle[j] = EffectManager.Instance.GetDpsBundle(dps[j]);
            if (dpsBundle[j] == null)//没加载依赖
            {
                string filePath = GameManager.Instance.ResourceFolder + dps[j];
                byte[] bytes = AssetFileStream(filePath);
                dpsBundle[j] = AssetBundle.LoadFromMemory(bytes);
                EffectManager.Instance.AddDpsBundle(dps[j], dpsBundle[j]);//加入管理器
            }
        }
        return dpsBundle;
    }
    /// <summary>
    /// Same loop again, with the bundles cached in MusicManager; the caller supplies the dependency
    /// names and no user is recorded.
    /// </summary>
    public AssetBundle[] LoadAudioDependenceAsset(string fileName, AssetBundleManifest manifest, string[] dps)
    {
        AssetBundle[] dpsBundle = new AssetBundle[dps.Length];
        for (int j = 0; j < dpsBundle.Length; j++)
        {
            dpsBundle[j] = MusicManager.Instance.GetDpsBundle(dps[j]);
            if (dpsBundle[j] == null)//没加载依赖
            {
                string filePath = GameManager.Instance.ResourceFolder + dps[j];
                byte[] bytes = AssetFileStream(filePath);
                dpsBundle[j] = AssetBundle.LoadFromMemory(bytes);
                MusicManager.Instance.AddDpsBundle(dps[j], dpsBundle[j]);//加入管理器
            }
        }
        return dpsBundle;
    }
    /// <summary>
    /// The file is read from ResourceFolder + typeName + fileName unless preBundleMgr already has
    /// fileName. The GameObject asset named fileName is then instantiated, and null is returned
    /// when there is none; the bundle stays cached either way. The cache key leaves out typeName,
    /// but the manifest query includes it: typeName "UI/" with fileName "Bag" reads the file
    /// "UI/Bag" and asks for the dependencies of "UI/Bag", yet caches the bundle under "Bag".
    /// </summary>
    public GameObject LoadPrefabAssetByName(string fileName, AssetBundleManifest manifest, AssetBundle[] dpsBundles, string typeName = "")
    {
        AssetBundle bundle = Instance.GetAssetBundle(fileName);
        if (bundle == null)
        {
            string filePath = GameManager.Instance.ResourceFolder + typeName + fileName;
            byte[] bytes = AssetFileStream(filePath);
            bundle = AssetBundle.LoadFromMemory(bytes);
            AddBundle(fileName, bundle);//加入管理器-----输入资源包
            GameObject temp = bundle.LoadAsset<GameObject>(fileName);
            if (temp != null)
            {
                GameObject go = Instantiate<GameObject>(temp);//预设物
                string[] dps = manifest.GetAllDependencies(GetLower(typeName + fileName));
                // The component is given a new list built from dpsBundles, so later changes to the
                // caller's array do not reach it.
                AseetBundleScript ab = go.AddComponent<AseetBundleScript>();
                ab.Init(fileName, bundle, new List<AssetBundle>(dpsBundles), dps);//给预设物  挂载组件(需要卸载)
                if (t_Canvas == null)
                {
                    t_Canvas = GameObject.Find("Canvas").transform;
                }
                // SetParent keeps the world position by default, so local position and scale are
                // then reset to put the panel at the Canvas origin at unit scale.
                go.transform.SetParent(t_Canvas);
                go.transform.localPosition = new Vector3(0, 0, 0);
                go.transform.localScale = new Vector3(1, 1, 1);
                return go;
            }
        }
        else
        {
            // With a cached bundle, the same instantiation steps run without reading the file.
            GameObject temp = bundle.LoadAsset<GameObject>(fileName);
            if (temp != null)
            {
                GameObject go = Instantiate<GameObject>(temp);//预设物
                string[] dps = manifest.GetAllDependencies(GetLower(typeName + fileName));
                AseetBundleScript ab = go.AddComponent<AseetBundleScript>();
                ab.Init(fileName, bundle, new List<AssetBundle>(dpsBundles), dps);//给预设物  挂载组件(需要卸载)
                if (t_Canvas == null)
                {
                    t_Canvas = GameObject.Find("Canvas").transform;
                }
                go.transform.SetParent(t_Canvas);
                go.transform.localPosition = new Vector3(0, 0, 0);
                go.transform.localScale = new Vector3(1, 1, 1);
                return go;
            }
        }
        return null;
    }

    /// <summary>
    /// Reads ResourceFolder + fileName into a bundle without caching it, and returns null when the
    /// file could not be read. Nothing in this class tracks or unloads the returned bundle.
    /// </summary>
    public AssetBundle LoadAEPrefabAssetByName(string fileName, AssetBundleManifest manifest)
    {
        string filePath = GameManager.Instance.ResourceFolder + fileName;
        byte[] bytes = AssetFileStream(filePath);
        if (bytes.Length == 0)
        {
            return null;
        }
        AssetBundle bundle = AssetBundle.LoadFromMemory(bytes);
        if (bundle == null)
        {
            Debuger.Log("加载失败：" + bundle);
        }
        return bundle;
    }
    /// <summary>
    /// 加载StateText资源包
    /// </summary>
    /// <returns></returns>
    public AssetBundle LoadText(string bundleName)
    {
        // Spine text bundles are read from SpineAnimation/TextAsset/. Like the other
        // SpineAnimation loaders below, the result is not cached, and the byte array goes to
        // LoadFromMemory without a length check.
        string path = GameManager.Instance.ResourceFolder + "SpineAnimation/TextAsset/" + bundleName;
        byte[] bytes = AssetFileStream(path);
        return AssetBundle.LoadFromMemory(bytes);
    }
    /// <summary>
    /// 加载StateAtlas资源包
    /// </summary>
    /// <returns></returns>
    public AssetBundle LoadAtlas(string bundleName)
    {
        string path = GameManager.Instance.ResourceFolder + "SpineAnimation/AtlasAsset/" + bundleName;
        byte[] bytes = AssetFileStream(path);
        return AssetBundle.LoadFromMemory(bytes);
    }
    /// <summary>
    /// 加载StateTexture资源包
    /// </summary>
    /// <returns></returns>
    public AssetBundle LoadTexture(string bundleName)
    {
        string path = GameManager.Instance.ResourceFolder + "SpineAnimation/AtlasTexture/" + bundleName;
        byte[] bytes = AssetFileStream(path);
        return AssetBundle.LoadFromMemory(bytes);
    }
    /// <summary>
    /// 加载StateAtlasText资源包
    /// </summary>
    /// <returns></returns>
    public AssetBundle LoadAtlasText(string bundleName)
    {
        string path = GameManager.Instance.ResourceFolder + "SpineAnimation/AtlasText/" + bundleName;
        byte[] bytes = AssetFileStream(path);
        return AssetBundle.LoadFromMemory(bytes);
    }
    /// <summary>
    /// 加载Controller资源包
    /// </summary>
    /// <returns></returns>
    public AssetBundle LoadController(string bundleName)
    {
        // Controller bundles come from SpineAnimation/Controller/, while LoadControllerAnimator
        // reads from SpineAnimation/Animation/.
        string path = GameManager.Instance.ResourceFolder + "SpineAnimation/Controller/" + bundleName;
        byte[] bytes = AssetFileStream(path);
        return AssetBundle.LoadFromMemory(bytes);
    }
    /// <summary>
    /// 加载ControllerAnimator资源包
    /// </summary>
    /// <returns></returns>
    public AssetBundle LoadControllerAnimator(string bundleName)
    {
        string path = GameManager.Instance.ResourceFolder + "SpineAnimation/Animation/" + bundleName;
        byte[] bytes = AssetFileStream(path);
        return AssetBundle.LoadFromMemory(bytes);
    }
    /// <summary>
    /// 加载MapBlocks资源包
    /// </summary>
    /// <returns></returns>
    public AssetBundle LoadTerrainObject(MapType type, string bundleName, int mapId = 0, int subMap = 0)
    {
        // The folder is the enum member's name: a MapType value named Town gives the path
        // ResourceFolder + "Json/Map/Town/" + bundleName.
        string subType = type.ToString();
        string path = GameManager.Instance.ResourceFolder + "Json/Map/" + subType + "/" + bundleName;
        byte[] bytes = AssetFileStream(path);
        return AssetBundle.LoadFromMemory(bytes);
    }
    public AssetBundle LoadTerrainCompent(string bundleName)
    {
        // Terrain components are read from the Effect folder. Unlike the loaders above, an
        // unreadable file returns null instead of reaching LoadFromMemory.
        string path = GameManager.Instance.ResourceFolder + "Effect/" + bundleName;
        byte[] bytes = AssetFileStream(path);
        if (bytes.Length == 0)
        {
            return null;
        }
        return AssetBundle.LoadFromMemory(bytes);
    }
    //------------------------------------------------------------------------------
    //-------------------   web加载  -------------------------
    //------------------------------------------------------------------------------
    public void LoadWebPanel(string fileName, Action<GameObject> go)
    {
        // The queued action clears isPanelLock, so Update starts no other web panel load or unload
        // until the chain sets it again. The chain runs manifest, then dependencies, then panel,
        // and go receives the instance only on success.
        webPanelAction.AddRoleQueue(() =>
        {
            isPanelLock = false;
            StartCoroutine(DownloadAssetWebBundleManifest(fileName, (mainfest) =>
            {
                StartCoroutine(LoadWebDependenceAsset(fileName, mainfest, (fileName1, mainfest1, assetBundle) =>
                {
                    StartCoroutine(ShowWebAssetBundle(fileName1, mainfest1, assetBundle, go));
                }));
            }));
        });
    }
    /// <summary>
    /// Queues one request. WebSprite clears isSpriteLock itself, so Update holds back later
    /// requests until this one finishes.
    /// </summary>
    public void LoadWebSprite(string bundleName, string spriteName, string dpsPreName = "", Action<Sprite> action = null)
    {
        webSpriteAction.AddRoleQueue(() =>
        {
            StartCoroutine(WebSprite(bundleName, spriteName, dpsPreName, action));
        });
    }
    /// <summary>
    /// Queues one request per name and stores each result at its index. action fires when the
    /// callback for the last index arrives, so if the last name is never found, action is never
    /// called; other missing names stay null.
    /// </summary>
    public void LoadWebSprite(string bundleName, string[] spriteName, string dpsPreName, Action<Sprite[]> action = null)
    {
        Sprite[] temp = new Sprite[spriteName.Length];
        for (int i = 0; i < spriteName.Length; i++)
        {
            // The index is copied on each pass because the lambdas would otherwise share the loop
            // variable i and all see its final value.
            int index = i;
            LoadWebSprite(bundleName, spriteName[i], dpsPreName, (go) =>
            {
                temp[index] = go;
                if (index == spriteName.Length - 1 && action != null)
                {
                    action(temp);
                }
            });
        }
    }
    //获取资源包
    IEnumerator DownloadAssetWebBundleManifest(string fileName, Action<AssetBundleManifest> action = null)
    {
        AssetBundle bundle = Instance.GetMainfestBundle("AssetBundleManifest");
        if (bundle == null)
        {
            WWW www = new WWW(GameManager.Instance.FileStreamFolder + "AssetsResources");
            yield return www;
            // On a failed download the callback is not called, so the chain of coroutines stops
            // here and releases the panel queue.
            if (www.error != null)
            {
                Debuger.Log("下载失败");
                isPanelLock = true;
            }
            else
            {
                bundle = www.assetBundle;
                AssetBundleManifest manifest = bundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
                Debuger.Log("manifest:" + manifest);
                Instance.AddMainfestBundle("AssetBundleManifest", bundle);
                if (action != null)
                {
                    action(manifest);
                }
            }
        }
        else
        {
            AssetBundleManifest manifest = bundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            if (action != null)
            {
                action(manifest);
            }
        }
    }
    IEnumerator ShowWebAssetBundle(string fileName, AssetBundleManifest manifest, AssetBundle[] dpsBundles, Action<GameObject> action)
    {
        // GetLower returns the name unchanged, so this looks up the same key that AddBundle uses
        // below. On a failed download the panel flag is set again and action is not called.
        AssetBundle bundle = Instance.GetAssetBundle(GetLower(fileName));
        if (bundle == null)
        {
            WWW www = new WWW(GameManager.Instance.FileStreamFolder + GetLower(fileName));
            yield return www;
            if (www.error != null)
            {
                Debuger.Log("下载失败");
                isPanelLock = true;
            }
            else
            {
                Debuger.Log("下载成功");
                bundle = www.assetBundle;
                Debuger.Log("bundle" + bundle.name);
                AddBundle(fileName, bundle);
                GameObject temp = bundle.LoadAsset<GameObject>(fileName);
                if (temp != null)
                {
                    GameObject go = Instantiate<GameObject>(temp);//预设物
                    string[] dps = manifest.GetAllDependencies(GetLower(fileName));
                    AseetBundleScript ab = go.AddComponent<AseetBundleScript>();
                    ab.Init(fileName, bundle, new List<AssetBundle>(dpsBundles), dps);//给预设物  挂载组件(需要卸载)
                    if (t_Canvas == null)
                    {
                        t_Canvas = GameObject.Find("Canvas").transform;
                    }
                    go.transform.SetParent(t_Canvas);
                    go.transform.localPosition = new Vector3(0, 0, 0);
                    go.transform.localScale = new Vector3(1, 1, 1);
                    if (action != null)
                    {
                        action(go);
                    }
                }
                // isPanelLock is set again whether or not the bundle held a GameObject named
                // fileName; action runs only when an instance was created.
                isPanelLock = true;
            }
        }
        else
        {
            GameObject temp = bundle.LoadAsset<GameObject>(fileName);
            if (temp != null)
            {
                GameObject go = Instantiate<GameObject>(temp);//预设物
                string[] dps = manifest.GetAllDependencies(GetLower(fileName));
                AseetBundleScript ab = go.AddComponent<AseetBundleScript>();
                ab.Init(fileName, bundle, new List<AssetBundle>(dpsBundles), dps);//给预设物  挂载组件(需要卸载)
                if (t_Canvas == null)
                {
                    t_Canvas = GameObject.Find("Canvas").transform;
                }
                go.transform.SetParent(t_Canvas);
                go.transform.localPosition = new Vector3(0, 0, 0);
                go.transform.localScale = new Vector3(1, 1, 1);
                if (action != null)
                {
                    action(go);
                }
            }
            isPanelLock = true;
        }
    }
    IEnumerator LoadWebDependenceAsset(string fileName, AssetBundleManifest mainfest, Action<string, AssetBundleManifest, AssetBundle[]> action = null)
    {
        // Uncached dependencies are downloaded one after another, one WWW per name. A failed
        // download leaves a null entry that is not cached, and the chain still goes on to the
        // panel.
        string[] dps = mainfest.GetAllDependencies(GetLower(fileName));
        Debuger.Log("依赖资源的数目：" + dps.Length);
        AssetBundle[] dpsBundle = new AssetBundle[dps.Length];
        Debuger.Log("名字是 = " + fileName);
        for (int j = 0; j < dpsBundle.Length; j++)
        {
            dpsBundle[j] = Instance.GetDpsBundle(dps[j]);
            if (dpsBundle[j] == null)//没加载依赖
            {
                WWW www = new WWW(GameManager.Instance.FileStreamFolder + dps[j]);
                yield return www;
                if (www.error != null)
                {
                    Debuger.Log("下载失败");
                }
                else
                {
                    dpsBundle[j] = www.assetBundle;
                    Instance.AddDpsBundle(dps[j], dpsBundle[j]);//加入管理器
                }
            }
        }
        // As on the file path, each dependency name is recorded as used by fileName, including
        // names whose download failed.
        AddAssetAll(fileName, dpsBundle, dps);
        if (action != null)
        {
            action(fileName, mainfest, dpsBundle);
        }
    }
    /// <summary>
    /// StartCoroutine runs this body up to the first yield at once, so isSpriteLock is already
    /// false when Update checks it again.
    /// </summary>
    IEnumerator WebSprite(string bundleName, string fileName, string dpsPreName = "", Action<Sprite> action = null)
    {
        isSpriteLock = false;
        AssetBundle bundle = null;
        AssetBundle prefubBundle = Instance.GetAssetBundle(bundleName);
        AssetBundle spriteBundle = Instance.GetSpriteBundle(bundleName);
        if (prefubBundle != null)
        {
            bundle = prefubBundle;
        }
        if (spriteBundle != null)
        {
            bundle = spriteBundle;
        }
        //---
        if (bundle == null)//没加载该资源包
        {
            // A downloaded bundle is stored with its user when the sprite matches. The later check
            // stores it even when nothing matched, so it is not downloaded again; action is not
            // called on a miss.
            WWW www = new WWW(GameManager.Instance.FileStreamFolder + bundleName);
            yield return www;
            if (www.error != null)
            {
                Debuger.Log("下载失败");
            }
            else
            {
                Debuger.Log("进来l:" + bundleName);
                bundle = www.assetBundle;
                Sprite[] spriteArray = bundle.LoadAllAssets<Sprite>();
                for (int i = 0; i < spriteArray.Length; i++)
                {
                    if (fileName == spriteArray[i].name)
                    {
                        Instance.AddSpriteBundle(bundleName, bundle);//加入管理器
                        if (dpsPreName != string.Empty)
                        {
                            Instance.AddSpriteString(bundleName, dpsPreName);//加入管理器
                        }
                        if (action != null)
                        {
                            action(spriteArray[i]);
                            break;
                        }
                        break;
                    }
                }
                // Nothing stored the bundle if the loop found no match; after a match,
                // AddSpriteBundle has already stored it.
                if (Instance.GetSpriteBundle(bundleName) == null)
                {
                    Instance.AddSpriteBundle(bundleName, bundle);//加入管理器
                    if (dpsPreName != string.Empty)
                    {
                        Instance.AddSpriteString(bundleName, dpsPreName);//加入管理器
                    }
                }
            }
            // The sprite flag is set again after both a failed and a successful download.
            isSpriteLock = true;
        }
        else
        {
            // For a cached bundle, the search goes on into every dependency bundle even after a
            // match, so action runs once for each bundle that holds a sprite with that name.
            Sprite[] spriteArray = bundle.LoadAllAssets<Sprite>();
            for (int i = 0; i < spriteArray.Length; i++)
            {
                if (fileName == spriteArray[i].name)
                {
                    if (action != null)
                    {
                        action(spriteArray[i]);
                        break;
                    }
                    break;
                }
            }
            Dictionary<string, AssetBundle> dpsMgr = Instance.GetDpsBundleMgr();
            foreach (AssetBundle ab in dpsMgr.Values)
            {
                Sprite[] sprite = ab.LoadAllAssets<Sprite>();
                for (int i = 0; i < sprite.Length; i++)
                {
                    if (fileName == sprite[i].name)
                    {
                        if (action != null)
                        {
                            action(sprite[i]);
                            break;
                        }
                        break;
                    }
                }
            }
            isSpriteLock = true;
        }
    }
    //-------------------------------------------------------Sprte资源-----------------------------
    //AssetBundle
    public void AddSpriteBundle(string bundleName, AssetBundle bundle)
    {
        // The first bundle registered under a name is kept; a later bundle under the same name is
        // not stored.
        if (!spriteBundleMgr.ContainsKey(bundleName))
        {
            spriteBundleMgr.Add(bundleName, bundle);
        }
        else
        {
            Debuger.Log(string.Empty);
        }
    }
    /// <summary>
    /// Unload(true) also destroys sprites already taken from the bundle, so images still showing
    /// them lose them.
    /// </summary>
    public void RemoveSpriteBundle(string spriteName)
    {
        if (spriteBundleMgr.ContainsKey(spriteName))
        {
            spriteBundleMgr[spriteName].Unload(true);
            spriteBundleMgr.Remove(spriteName);
        }
        else
        {
            Debuger.Log(string.Empty);
        }
    }
    /// <summary>
    /// Each prefab name is kept at most once per bundle, so repeated loads of the same prefab count
    /// as one user, unlike AddAssetString.
    /// </summary>
    public void AddSpriteString(string bundleName, string prefabName)
    {
        if (dpsSpriteMgr.ContainsKey(bundleName))
        {
            if (!dpsSpriteMgr[bundleName].Contains(prefabName))
            {
                dpsSpriteMgr[bundleName].Add(prefabName);
            }
        }
        else
        {
            List<string> list = new List<string>();
            list.Add(prefabName);
            dpsSpriteMgr.Add(bundleName, list);
        }
    }
    public void RemoveSpriteString(string spriteBundleName)
    {
        if (dpsSpriteMgr.ContainsKey(spriteBundleName))
        {
            dpsSpriteMgr.Remove(spriteBundleName);
        }
        else
        {
            Debuger.Log("找不到这个名字:" + spriteBundleName);
        }
    }
    //--
    public void UnLoadSpriteBundle(string prefabName)
    {
        // prefabName is removed from every sprite bundle's user list, and a bundle whose only user
        // is prefabName is unloaded. Keys to drop are collected and removed after the loop,
        // because removing from dpsSpriteMgr while enumerating its Keys would throw. Example:
        // bundle X with users [A, B]; unloading A leaves [B], and unloading B then frees X.
        List<string> delRelation = new List<string>();
        foreach (string i in dpsSpriteMgr.Keys)
        {
            if (dpsSpriteMgr[i].Contains(prefabName))
            {
                if (dpsSpriteMgr[i].Count == 1)
                {
                    RemoveSpriteBundle(i);
                    delRelation.Add(i);
                }
                else if (dpsSpriteMgr[i].Count > 1)
                {
                    dpsSpriteMgr[i].Remove(prefabName);
                }
            }
        }
        for (int i = 0; i < delRelation.Count; i++)
        {
            RemoveSpriteString(delRelation[i]);
        }
    }
    //------------------AssetLoaction
    public void AddAssetString(string dpsName, string bundleName)
    {
        // There is no duplicate check, so each load appends another entry. Two loads of PanelA
        // give [PanelA, PanelA], and it takes two unloads to free that dependency.
        if (dpsAssetMgr.ContainsKey(dpsName))
        {
            dpsAssetMgr[dpsName].Add(bundleName);
        }
        else
        {
            List<string> list = new List<string>();
            list.Add(bundleName);
            dpsAssetMgr.Add(dpsName, list);
        }
    }
    /// <summary>
    /// dps[i] is paired with dpsBundle[i] by index, but only the name is used, so a null bundle
    /// entry still counts as a use.
    /// </summary>
    public void AddAssetAll(string _bundleName, AssetBundle[] dpsBundle, string[] dps)
    {
        for (int i = 0; i < dpsBundle.Length; i++)
        {
            AddAssetString(dps[i], _bundleName);
        }
    }
    /// <summary>
    /// One occurrence of bundleName is removed, and the key is dropped once the list is empty,
    /// after which IsMultipleDps reports 0.
    /// </summary>
    public void RemoveAssetString(string dpsName, string bundleName)
    {
        if (dpsAssetMgr.ContainsKey(dpsName))
        {
            List<string> delList = dpsAssetMgr[dpsName];
            if (delList.Contains(bundleName))
            {
                delList.Remove(bundleName);
                if (delList.Count == 0)
                {
                    dpsAssetMgr.Remove(dpsName);
                }
            }
        }
    }
    //------------------------------------------------------
    //--------------------查找资源包------------
    public AssetBundle GetMainfestBundle(string mainfest)
    {
        if (bundleMainfestMgr.ContainsKey(mainfest))
        {
            return bundleMainfestMgr[mainfest];
        }
        return null;
    }
    public AssetBundle GetDpsBundle(string name)
    {
        if (dpsBundleMgr.ContainsKey(name))
        {
            return dpsBundleMgr[name];
        }
        return null;
    }
    /// <summary>
    /// Returns the live dictionary, not a copy, so changes made through it change the cache.
    /// </summary>
    public Dictionary<string, AssetBundle> GetDpsBundleMgr()
    {
        return dpsBundleMgr;
    }
    public AssetBundle GetAssetBundle(string name)
    {
        if (preBundleMgr.ContainsKey(name))
        {
            return preBundleMgr[name];
        }
        return null;
    }
    public AssetBundle GetSpriteBundle(string name)
    {
        if (spriteBundleMgr.ContainsKey(name))
        {
            return spriteBundleMgr[name];
        }
        return null;
    }
    //---增加资源包
    public void AddMainfestBundle(string mainfest, AssetBundle assetBundle)
    {
        // The Add methods keep the first bundle stored under a name and ignore later ones.
        if (!bundleMainfestMgr.ContainsKey(mainfest))
        {
            bundleMainfestMgr.Add(mainfest, assetBundle);
        }
    }
    public void AddBundle(string name, AssetBundle assetBundle)
    {
        if (!preBundleMgr.ContainsKey(name))
        {
            preBundleMgr.Add(name, assetBundle);
        }
    }
    public void AddDpsBundle(string name, AssetBundle assetBundle)
    {
        if (!dpsBundleMgr.ContainsKey(name))
        {
            dpsBundleMgr.Add(name, assetBundle);
        }
    }
    //--移除资源包
    public void RemoveMainfestBundle(string mainfest)
    {
        // The Remove methods only drop the dictionary entry; the UnLoad methods below unload the
        // bundle first and then call them.
        if (bundleMainfestMgr.ContainsKey(mainfest))
        {
            bundleMainfestMgr.Remove(mainfest);
        }
    }
    public void RemoveAssetBundle(string name)
    {
        if (preBundleMgr.ContainsKey(name))
        {
            preBundleMgr.Remove(name);
        }
    }
    public void RemoveDpsBundle(string name)
    {
        if (dpsBundleMgr.ContainsKey(name))
        {
            dpsBundleMgr.Remove(name);
        }
    }
    //--卸载资源
    public void UnLoadMainfest(string mainfest)
    {
        if (bundleMainfestMgr.ContainsKey(mainfest))
        {
            // Unload(true) destroys the manifest asset as well, so a manifest returned earlier can
            // no longer be used, and the next load reads the bundle again.
            bundleMainfestMgr[mainfest].Unload(true);
            RemoveMainfestBundle(mainfest);
        }
    }
    public void UnLoadBundle(string bundleName)
    {
        if (preBundleMgr.ContainsKey(bundleName))
        {
            preBundleMgr[bundleName].Unload(true);//卸载资源包中的所有资源
            RemoveAssetBundle(bundleName);
        }
    }
    public void UnLoadDpsBundle(string dpsName)
    {
        if (dpsBundleMgr.ContainsKey(dpsName))
        {
            dpsBundleMgr[dpsName].Unload(true);//卸载资源包中的所有资源
            RemoveDpsBundle(dpsName);
        }
    }
    /// <summary>
    /// Queued, and run only while no web panel chain is active. For each dependency name, the count
    /// is read before removal. A count of 1 means bundleName is the last user, so the dependency is
    /// unloaded; a larger count only drops one use. Example: a dependency used by [PanelA, PanelB]
    /// has a count of 2, so unloading PanelA keeps it loaded with [PanelB]. The manifest, the panel
    /// bundle and sprite bundles used only by this panel are unloaded afterwards.
    /// </summary>
    public void UnLoadAll(string bundleName, List<string> list)
    {
        unLoadAction.AddRoleQueue(() =>
        {
            isUnLoad = false;
            foreach (var item in list)
            {
                // A name with no recorded users gives 0 and takes the else branch, where the
                // removal does nothing.
                if (IsMultipleDps(item) == 1)
                {
                    RemoveAssetString(item, bundleName);
                    UnLoadDpsBundle(item);
                }
                else
                {
                    RemoveAssetString(item, bundleName);
                }
            }
            UnLoadMainfest("AssetBundleManifest");
            UnLoadBundle(bundleName);
            UnLoadSpriteBundle(bundleName);
            DeBug();
            isUnLoad = true;
        });
    }
    //判断是否有多次依赖
    public int IsMultipleDps(string dpsName)
    {
        if (dpsAssetMgr.ContainsKey(dpsName))
        {
            return dpsAssetMgr[dpsName].Count;
        }
        return 0;
    }
    /// <summary>
    /// Returns the name unchanged, so every manifest and cache lookup matches the name exactly as
    /// passed.
    /// </summary>
    string GetLower(string s)
    {
        return s;
    }

    public void DeBug()
    {
    }
    /// <summary>
    /// Reads the whole file into memory. Any exception, such as a missing file under FileMode.Open,
    /// yields an empty array; some callers test for that, and others pass it straight to
    /// LoadFromMemory.
    /// </summary>
    private byte[] AssetFileStream(string path)
    {
        try
        {
            using (FileStream fs = new FileStream(path, FileMode.Open))
            {
                System.Int64 size = fs.Length;
                byte[] array = new byte[size];
                fs.Read(array, 0, (int)size);
                fs.Close();
                return array;
            }
        }
        catch (Exception)
        {
            return new byte[0];
        }
    }


    void OnDestroy()
    {
        DeBug();
    }
}
