/*
 * Loads, pools and shows effect prefabs. Effect bundles are loaded from the "Effect/" path
 * together with their manifest dependencies and cached by effect name. ShowEffect reuses a pooled
 * instance or instantiates one from the bundle, loading the bundle on demand, and in Prefab mode
 * it instantiates from Resources under the Canvas instead. A pooled instance is named after its
 * terrain key, and BattleManager.IsSharedWarfog uses that key to decide whether its renderers and
 * images are enabled. ClearAll, also run on destroy, unloads all cached bundles and empties the
 * pool.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class EffectManager : ManagerBase
{
    #region 赋值
    /// <summary>
    /// Set in Awake and used to reach this manager from elsewhere.
    /// </summary>
    public static EffectManager Instance = null;
    #endregion

    #region 容器
    //bundle容器
    private SingletonDictionary<AssetBundle> effectBundle = new SingletonDictionary<AssetBundle>();//已加载好的bundle
    /// <summary>
    /// Dependency bundles stored through AddDpsBundle. ClearAll unloads them with the effect
    /// bundles.
    /// </summary>
    private SingletonDictionary<AssetBundle> effectDpsBundle = new SingletonDictionary<AssetBundle>();//已加载好的bundle
    //已加载好的特效对象
    public CachePoolManager effectObj = new CachePoolManager();//缓存机制统一管理类
    #endregion

    #region Mono
    private void Awake()
    {
        Instance = this;
    }

    #endregion

    #region 发送
    /// <summary>
    /// Messages whose manager id is EffectManager are handled here. Every other message is handed
    /// to MsgCenter.
    /// </summary>
    public void SendMsg(MsgBase msg)
    {
        if (msg.GetManager() == ManagerId.EffectManager)
        {
            ProcessEvent(msg);
        }
        else
        {
            MsgCenter.Instance.SendToMsg(msg);
        }
    }

    /// <summary>
    /// Coroutine. It waits one frame, then for each name loads the manifest dependencies and the
    /// effect bundle and caches the bundle under the bare name. A missing bundle is logged and
    /// skipped. The callback runs once after the whole list, even when some names failed.
    /// </summary>
    public IEnumerator LoadEffectAssetBundle(string[] listEffect, Action action = null)
    {
        yield return 0;
        // The manifest is fetched once and reused for every name in the list.
        AssetBundleManifest mainfest = AssetBundleManager.Instance.DownloadAssetBundleManifest();
        for (int i = 0; i < listEffect.Length; i++)
        {
            string[] dps = mainfest.GetAllDependencies("Effect/" + listEffect[i]);
            AssetBundleManager.Instance.LoadEffectDependenceAsset("Effect/" + listEffect[i], mainfest, dps);
            //加载一个特效
            AssetBundle temp = AssetBundleManager.Instance.LoadAEPrefabAssetByName("Effect/" + listEffect[i], mainfest);
            if (temp != null)
            {
                effectBundle.AddTemp(listEffect[i], temp);
            }
            else
            {
                Debuger.Log("没找到bundle:" + listEffect[i]);
            }
        }
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// Synchronous form for a single name, used when AddObjToEffectObj finds no cached bundle. It
    /// returns null without logging when the bundle is not found.
    /// </summary>
    public AssetBundle LoadEffectAssetBundle1(string effectName)
    {
        AssetBundleManifest mainfest = AssetBundleManager.Instance.DownloadAssetBundleManifest();
        string[] dps = mainfest.GetAllDependencies("Effect/" + effectName);
        AssetBundleManager.Instance.LoadEffectDependenceAsset("Effect/" + effectName, mainfest, dps);
        //加载一个特效
        AssetBundle temp = AssetBundleManager.Instance.LoadAEPrefabAssetByName("Effect/" + effectName, mainfest);
        if (temp != null)
        {
            effectBundle.AddTemp(effectName, temp);
        }
        return temp;
    }

    //特效名字
    public static string[] effectString = new string[] {      
            "321",
            "angel",
            "BuffEF001",
            "BuffEF002",
            "BuffEF003",
            "BuffEF004",
            "BuffEF005",
            "BuffEF006",
            "BuffEF007",
            "BuffEF008",
            "BuffEF009",
            "BuffEF010",
            "BuffEF011",
            "BuffEF014",
            "BuffEF015",
            "BuffEF016",
            "BuffEF021",
            "BuffEF022",
            "BuffEF023",
            "BuffEF024",
            "BuffEF025",
            "BuffEF026",
            "BuffEF027",
            "BuffEF028",
            "BuffEF029",
            "BuffEF030",
            "BuffEF031",
            "BuffEF032",
            "BuffEF033",
            "BuffEF034",
            "BuffEF035",
            "BuffEF036",
            "BuffEF037",
            "CoEF001",
            "CoEF002",
            "CoEF003",
            "CoEF004",
            "CoEF005",
            "CoEF006",
            "CoEF007",
            "CoEF008",
            "CoEF009",
            "CoEF010",
            "CoEF011",
            "CoEF012",
            "CoEF013",
            "CoEF014",
            "CoEF015",
            "CoEF016",
            "CoEF017",
            "CoEF018",
            "CoEF019",
            "CoEF020",
            "CoEF021",
            "CoEF022",
            "CoEF023",
            "CoEF024",
            "CoEF025",
            "CoEF026",
            "CoEF027",
            "CoEF028",
            "CoEF029",
            "CoEF030",
            "CoEF031",
            "CoEF032",
            "CoEF033",
            "CoEF038",
            "CoEF043",
            "CoEF048",
            "CoEF053",
            "CoEF054",
            "CoEF055",
            "CoEF060",
            "CoEF061",
            "CoEF062",
            "CoEF063",
            "CoEF064",
            "CoEF065",
            "CoEF066",
            "CoEF067",
            "CoEF068",
            "CoEF069",
            "CoEF070",
            "CoEF071",
            "CoEF072",
            "CoEF073",
            "CoEF074",
            "CoEF075",
            "CoEF076",
            "CoEF077",
            "CoEF078",
            "CoEF079",
            "CoEF080",
            "CoEF081",
            "CoEF082",
            "CoEF083",
            "CoEF092",
            "CoEF093",
            "CoEF094",
            "CoEF095",
            "CoEF096",
            "CoEF097",
            "CoEF098",
            "CoEF099",
            "CoEF100",
            "CoEF101",
            "CoEF102",
            "CoEF103",
            "CoEF104",
            "CoEF105",
            "CoEF107",
            "CoEF108",
            "CoEF109",
            "CoEF110",
            "CoEF111",
            "CoEF112",
            "CoEF113",
            "CoEF114",
            "CoEF115",
            "CoEF116",
            "CoEF117",
            "CoEF118",
            "CoEF119",
            "CoEF120",
            "CoEF121",
            "CoEF122",
            "CoEF123",
            "CoEF124",
            "CoEF125",
            "CoEF126",
            "CoEF127",
            "CoEF128",
            "CoEF129",
            "CoEF130",
            "CoEF131",
            "CoEF132",
            "CoEF133",
            "CoEF134",
            "CoEF135",
            "CoEF138",
            "CoEF139",
            "CoEF140",
            "CoEF141",
            "CoEF142",
            "CoEF143",
            "CoEF144",
            "CoEF145",
            "CoEF146",
            "CoEF147",
            "CoEF148",
            "CoEF149",
            "CoEF150",
            "CoEF151",
            "CoEF152",
            "CoEF153",
            "CoEF154",
            "CoEF155",
            "CoEF156",
            "CoEF157",
            "CoEF158",
            "CoEF159",
            "CoEF160",
            "CoEF165",
            "CoEF166",
            "CoEF167",
            "CoEF168",
            "CoEF169",
            "CoEF170",
            "CoEF171",
            "CoEF172",
            "CoEF173",
            "CoEF174",
            "CoEF175",
            "CoEF176",
            "CoEF177",
            "CoEF178",
            "CoEF179",
            "CoEF180",
            "CoEF181",
            "CoEF182",
            "CoEF183",
            "CoEF184",
            "CoEF185",
            "CoEF186",
            "devil",
            "dropbuff001",
            "dropbuff002",
            "dropbuff003",
            "dropbuff004",
            "dropbuff005",
            "dropbuff006",
            "dropbuff007",
            "dropdiamond",
            "droplight04",
            "droplight05",
            "elves",
            "expball1",
            "expball2",
            "expball3",
            "expball4",
            "expball5",
            "HitEF001",
            "HitEF002",
            "HitEF003",
            "HitEF004",
            "HitEF005",
            "HitEF006",
            "HitEF007",
            "HitEF101",
            "jinbi",
            "LevelUpEF",
            "map",
            "PickUp",
            "ReLifeEF",
            "ReLifeEF2",
            "SkillUp1",
            "SkillUp2",
            "SkillUp3",
            "SkillUp4",
            "TrackEF001",
            "TrackEF002",
            "TrackEF003",
            "TrackEF004",
            "TrackEF005",
            "TrackEF006",
            "TrackEF010",
            "TrackEF011",
            "TrackEF012",
            "TrackEF013",
            "UI_bk",
            "WarmUpEF001",
            "WarmUpEF002",
            "WarmUpEF003",
            "WarmUpEF004",
            "WarmUpEF005",
            "WarmUpEF006",
            "WarmUpEF007",
            "WarmUpEF008",
            "WarmUpEF009",
            "WarmUpEF010",
            "WarmUpEF011"
        };


    //非缓存机制，手动加载
    public string[] EffectAll()
    {
        // The effect bundles that ship under ResourceFolder/Effect, by name.
        string path = GameManager.Instance.ResourceFolder + "Effect";
        // Only files directly in the folder are listed. A missing folder makes GetFiles throw, and
        // files whose names differ only by extension give the same name.
        string[] file = System.IO.Directory.GetFiles(path);
        string[] effect = new string[file.Length];
        for (int i = 0; i < effect.Length; i++)
        {
            effect[i] = System.IO.Path.GetFileNameWithoutExtension(file[i]);
        }
        return effect;
    }

    //得到效果对象
    public GameObject GetEffectObj(string name, float endTime, string key)
    {
        // A null from the pool means no instance came back for reuse, so a new one is created and
        // added.
        GameObject go = effectObj.PlayCachePool(name, endTime, key);
        if (go == null)
        {
            //添加一个对象到特效对象管理器
            return AddObjToEffectObj(name, endTime, key);
        }
        else
        {
            return go;
        }
    }

    /// <summary>
    /// Takes the prefab from the cached bundle, or loads the bundle first when it is not cached.
    /// The clone is named after key so fog checks can find its tile, then added to the pool under
    /// the effect name and played there for time. It returns null when the bundle or prefab is
    /// missing.
    /// </summary>
    public GameObject AddObjToEffectObj(string name, float time, string key)
    {
        AssetBundle temp = effectBundle.GetT(name);
        if (temp != null)
        {
            GameObject go = temp.LoadAsset(name) as GameObject;
            if (go != null)
            {
                //添加一个CachePool
                GameObject effect = GameObject.Instantiate(go);
                effect.name = key;
                effectObj.AddCacheCachePool(name, effect);
                // The pool plays it with a null key because the instance's name was already set to
                // key above.
                effectObj.PlayCachePool(name, time, null);
                return effect;
            }
        }
        else
        {
            temp = LoadEffectAssetBundle1(name);
            if (temp != null)
            {
                GameObject go = temp.LoadAsset(name) as GameObject;
                if (go != null)
                {
                    //添加一个CachePool
                    GameObject effect = GameObject.Instantiate(go);
                    effect.name = key;
                    effectObj.AddCacheCachePool(name, effect);
                    effectObj.PlayCachePool(name, time, null);
                    return effect;
                }
            }
        }
        return null;
    }
    //对象池里的特效对象销毁，bundle销毁
    public void ClearAll()
    {
        // Unload(true) also destroys assets loaded from these bundles, so instances still in use
        // lose them. The pool and both caches are cleared after this.
        foreach (AssetBundle item in effectBundle.GetTemp().Values)
        {
            item.Unload(true);
        }
        foreach (AssetBundle item in effectDpsBundle.GetTemp().Values)
        {
            item.Unload(true);
        }
        effectObj.ClearAllCachePool();
        effectBundle.Clear();
        effectDpsBundle.Clear();
    }

    /// <summary>
    /// A time of -1 is the default, and an empty key skips the fog check. WebBundle and unknown
    /// load types return null.
    /// </summary>
    public GameObject ShowEffect(string name, string key = "", float time = -1f)
    {
        switch (GameManager.Instance.LoadType)
        {
            case LoadResounceType.AssetBundle:
                GameObject goTemp = GetEffectObj(name.ToString(), time, key);
                if (goTemp != null)
                {
                    // Fog visibility is applied only when a key is given. Keyless effects stay as
                    // they were created.
                    if (key != null && key != string.Empty)
                    {
                        SetEffectImageHideOrShow(key, goTemp);
                    }
                }
                return goTemp;
            case LoadResounceType.Prefab:
                // The Prefab path does no pooling and ignores key and time. The clone is placed at
                // the origin of the object named Canvas with unit scale, so such an object must be
                // active in the scene.
                UnityEngine.Object cube = Resources.Load(ResourcesPath.EffectFile + name.ToString());
                if (cube != null)
                {
                    GameObject goTemp1 = (GameObject)GameObject.Instantiate(cube);
                    cube = null;
                    goTemp1.transform.SetParent(GameObject.Find("Canvas").transform);
                    goTemp1.transform.localPosition = new Vector3(0, 0, 0);
                    goTemp1.transform.localScale = new Vector3(1, 1, 1);
                    return goTemp1;
                }
                else
                {
                    return null;
                }
            case LoadResounceType.WebBundle:
                return null;
            default:
                return null;
        }

    }

    /// <summary>
    /// Renderers, UI images and the terrain sequence for key are switched together, depending on
    /// whether key's tile lies inside shared fog.
    /// </summary>
    public void SetEffectImageHideOrShow(string key, GameObject go)
    {
        if (BattleManager.Instance.IsSharedWarfog(key))
        {
            SetEffectHideOrShow(go, true);
            SetItemBuffHideOrShow(go, true);
            TerrainManager.Instance.SetSequence(key, true);
        }
        else
        {
            SetEffectHideOrShow(go, false);
            SetItemBuffHideOrShow(go, false);
            TerrainManager.Instance.SetSequence(key, false);
        }
    }

    /// <summary>
    /// Reaches renderers on the object and its active children. Enabled is written only where it
    /// differs from the requested state.
    /// </summary>
    public void SetEffectHideOrShow(GameObject go, bool isTrue)
    {
        Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            if (isTrue)
            {
                if (!renderers[i].enabled)
                {
                    renderers[i].enabled = true;
                }
            }
            else
            {
                if (renderers[i].enabled)
                {
                    renderers[i].enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Rechecks fog for every active, non-null instance in the play lists of all pools, using the
    /// instance's name as the tile key. Instances with empty names are skipped. Only renderers
    /// change here, not images or terrain sequences.
    /// </summary>
    public void EffectIsView()
    {
        foreach (CachePool item in effectObj.GetCacheMgr().GetTemp().Values)
        {
            List<GameObject> list = item.GetPlayList();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    if (list[i].activeSelf)
                    {
                        if (list[i].name != string.Empty)
                        {
                            if (BattleManager.Instance.IsSharedWarfog(list[i].name))
                            {
                                SetEffectHideOrShow(list[i].gameObject, true);
                            }
                            else
                            {
                                SetEffectHideOrShow(list[i].gameObject, false);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same as SetEffectHideOrShow, but for UI Image components.
    /// </summary>
    public void SetItemBuffHideOrShow(GameObject go, bool isTrue)
    {
        UnityEngine.UI.Image[] image = go.GetComponentsInChildren<UnityEngine.UI.Image>();
        for (int i = 0; i < image.Length; i++)
        {
            if (isTrue)
            {
                if (!image[i].enabled)
                {
                    image[i].enabled = true;
                }
            }
            else
            {
                if (image[i].enabled)
                {
                    image[i].enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Gives every renderer in the object and its active children the same sorting order.
    /// </summary>
    public void SetEffectOrder(int order, GameObject obj)
    {
        Renderer[] renderer = obj.GetComponentsInChildren<Renderer>();
        foreach (var item in renderer)
        {
            item.sortingOrder = order;
        }
    }

    //得到副本
    public AssetBundle GetDpsBundle(string name)
    {
        // Dependency bundles are kept here so ClearAll can unload them.
        return effectDpsBundle.GetT(name);
    }
    //添加副本
    public void AddDpsBundle(string name, AssetBundle bundle)
    {
        effectDpsBundle.AddTemp(name, bundle);
    }
    #endregion



    //时间
    public float ParticleSystemLength(Transform transform)
    {
        // Estimates playing time from the particle systems that are emitting. Any looping one
        // makes it return -1 at once, and so does having none emitting. Each non-looping system
        // counts as delay plus lifetime when its rate is 0 or less, otherwise as delay plus the
        // larger of duration and lifetime. The largest value is returned. For example, delay 0.5,
        // duration 2, lifetime 1 and rate 10 give 2.5.
        ParticleSystem[] partile = transform.GetComponentsInChildren<ParticleSystem>();
        float maxTime = -1;
        foreach (var item in partile)
        {
            if (item.emission.enabled)
            {
                if (item.loop)
                {
                    return -1;
                }
                else
                {
                    float emiFloat = 0;
                    if (item.emissionRate <= 0)
                    {
                        emiFloat = item.startDelay + item.startLifetime;
                    }
                    else
                    {
                        emiFloat = item.startDelay + Mathf.Max(item.duration, item.startLifetime);
                    }
                    if (emiFloat > maxTime)
                    {
                        maxTime = emiFloat;
                    }
                }
            }
        }
        return maxTime;
    }

    /// <summary>
    /// True when the object or one of its active children has an EllipsoidParticleEmitter.
    /// </summary>
    public bool GetEllopsoild(Transform ts)
    {
        EllipsoidParticleEmitter ef = ts.GetComponentInChildren<EllipsoidParticleEmitter>();
        if (ef != null)
            return true;
        else
            return false;
    }
    #region 析构
    //内存泄露
    private void OnDestroy()
    {
        // Bundles and pooled instances are released when the manager is destroyed.
        ClearAll();
    }
    #endregion
}
