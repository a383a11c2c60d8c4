/*
 * Loads audio AssetBundles, turns their prefabs into pooled sound objects and plays them as
 * one-shot effects, UI sounds or a single background track. The load methods ask
 * AssetBundleManager for the manifest, load each bundle's dependencies and then the bundle, and
 * store it in audioBundle under the bare name. AddObjToAudioObj instantiates the prefab of the
 * same name from a stored bundle and registers it in audioCacheObj, which the GetAudioObj variants
 * try first. The background track's AudioSource and pool key persist in audioMgr and curMusicName
 * across PlayMusicInBattle, Stop, RemoveCurrentPlay and IsOpenMusic, and ClearAll unloads every
 * bundle and empties the pool.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class MusicManager : ManagerBase
{
    public static MusicManager Instance;
    private AudioSource audioMgr;

    /// <summary>
    /// When false, PlayMusicInBattle still builds and records the track but does not start it;
    /// IsOpenMusic sets it.
    /// </summary>
    private bool musicPlay;
    private AudioClip ac;
    public static string[] musicString = new string[] { "action", "CoSD001", "CoSD002", "CoSD004", "CoSD005", "CoSD006", "CoSD007", "CoSD009", "CoSD010", "CoSD011", "CoSD012", "CoSD013", "CoSD014", "CoSD015", "CoSD016", "CoSD017", "CoSD018", "CoSD019", "CoSD022", "CoSD026", "CoSD028", "CoSD030", "CoSD031", "CoSD032", "CoSD033", "CoSD034", "CoSD035", "CoSD036", "expball", "HitEF102", "HitSD001", "hpdanger", "levelup", "move", "survivalloss", "survivalwin", "TrackEF012", "TrackSD001", "TrackSD003", "TrackSD005", "WarmUpSD004", "WarmUpSD005", "WarmUpSD006", "WarmUpSD008" };
    /// <summary>
    /// Pool key of the current background track, empty when none; RemoveCurrentPlay and Stop remove
    /// this key from the pool.
    /// </summary>
    private string curMusicName = string.Empty;

    public CachePoolManager audioCacheObj = new CachePoolManager();
    /// <summary>
    /// Bundles from all three load methods share this map keyed by the name without its folder, so
    /// the same name under Audio/, Audio/SD/ and Audio/UISD/ maps to one key.
    /// </summary>
    private SingletonDictionary<AssetBundle> audioBundle = new SingletonDictionary<AssetBundle>();
    /// <summary>
    /// Filled only through AddDpsBundle by callers; ClearAll unloads these bundles too.
    /// </summary>
    private SingletonDictionary<AssetBundle> audioDpsBundle = new SingletonDictionary<AssetBundle>();

    public bool MusicPlay
    {
        get { return musicPlay; }
        set { musicPlay = value; }
    }

    void Awake()
    {
        Instance = this;
        musicPlay = true;
    }

    public void SendMsg(MsgBase msg)
    {
        if (msg.GetManager() == ManagerId.MusicManager)
        {
            ProcessEvent(msg);
        }
        else
        {
            MsgCenter.Instance.SendToMsg(msg);
        }
    }
    //所有音乐文件名
    public string[] AudioAll()
    {
        // Lists the source folder under the project's data path, and Directory.GetFiles throws if
        // that folder is missing. Unity's .meta and .manifest side files are skipped and
        // extensions are dropped, so "x.prefab" gives "x".
        string dir = Application.dataPath + "/AssetBundle/MainAssets/Audio/";
        string[] filePaths = Directory.GetFiles(dir);
        List<string> list = new List<string>();
        for (int i = 0; i < filePaths.Length; i++)
        {
            if (!filePaths[i].EndsWith(".meta") && !filePaths[i].EndsWith(".manifest"))
            {

                string tmp = Path.GetFileNameWithoutExtension(filePaths[i]);
                list.Add(tmp);
            }
        }

        return list.ToArray();

    }

    public IEnumerator LoadAudioBGAssetBundle(string[] listAudio, Action action = null)
    {
        // Waits one frame before loading; the loading itself then runs synchronously within a
        // single frame.
        yield return 0;
        AssetBundleManifest mainfest = AssetBundleManager.Instance.DownloadAssetBundleManifest();
        for (int i = 0; i < listAudio.Length; i++)
        {
            // Dependencies are loaded before the bundle itself so the assets it references can
            // resolve; a missing bundle is only logged, the loop goes on, and action still runs
            // afterwards.
            string[] dps2 = mainfest.GetAllDependencies("Audio/"+listAudio[i] );
            AssetBundleManager.Instance.LoadAudioDependenceAsset("Audio/" + listAudio[i], mainfest, dps2);
            AssetBundle temp = AssetBundleManager.Instance.LoadAEPrefabAssetByName("Audio/" + listAudio[i], mainfest);
            if (temp != null)
            {
                audioBundle.AddTemp(listAudio[i], temp);
            }
            else
            {
                Debuger.Log("没找到bundle:" + listAudio[i]);
            }

        }
        if (action != null)
        {
            action();
        }
    }

    //加载资源
    public IEnumerator LoadAudioAssetBundle(string[] listAudio, Action action = null)
    {
        // Unity treats a plain value like 1 as a one-frame wait, the same as the 0 above; this
        // variant reads from Audio/SD/.
        yield return 1;
        AssetBundleManifest mainfest = AssetBundleManager.Instance.DownloadAssetBundleManifest();
        for (int i = 0; i < listAudio.Length; i++)
        {
            string[] dps2 = mainfest.GetAllDependencies("Audio/" + "SD/" + listAudio[i]);
            AssetBundleManager.Instance.LoadAudioDependenceAsset("Audio/" + "SD/" + listAudio[i], mainfest, dps2);
            AssetBundle temp = AssetBundleManager.Instance.LoadAEPrefabAssetByName("Audio/" + "SD/" + listAudio[i], mainfest);
            if (temp != null)
            {
                audioBundle.AddTemp(listAudio[i], temp);
            }
            else
            {
                Debuger.Log("没找到bundle:" + listAudio[i]);
            }

        }
        if (action != null)
        {
            action();
        }
    }

    public void LoadAudioUIAssetBundle(string[] listAudio, Action action = null)
    {
        // Synchronous version for Audio/UISD/, which AddObjToAudioObj calls directly when a UI
        // sound is missing.
        AssetBundleManifest mainfest = AssetBundleManager.Instance.DownloadAssetBundleManifest();
        for (int i = 0; i < listAudio.Length; i++)
        {
            string[] dps2 = mainfest.GetAllDependencies("Audio/" + "UISD/" + listAudio[i]);
            AssetBundleManager.Instance.LoadAudioDependenceAsset("Audio/" + "UISD/" + listAudio[i], mainfest, dps2);
            AssetBundle temp = AssetBundleManager.Instance.LoadAEPrefabAssetByName("Audio/" + "UISD/" + listAudio[i], mainfest);
            if (temp != null)
            {
                audioBundle.AddTemp(listAudio[i], temp);
            }
            else
            {
                Debuger.Log("没找到bundle:" + listAudio[i]);
            }

        }
        if (action != null)
        {
            action();
        }
    }
    public AssetBundle GetDpsBundle(string name)
    {
        return audioDpsBundle.GetT(name);

    }
    public void AddDpsBundle(string name, AssetBundle bundle)
    {
        audioDpsBundle.AddTemp(name, bundle);
    }


    public GameObject GetAudioObj(string name, float endTime)
    {
        // A null from the pool means no usable pooled object, so a new one is made from an already
        // loaded bundle. The path is empty, so nothing is loaded here, and the result is null if
        // the bundle is absent.
        GameObject tmpObj = audioCacheObj.PlayCachePool(name, endTime, null);
        if (tmpObj == null)
        {
            return AddObjToAudioObj(name, endTime);
        }
        else
        {
            return tmpObj;
        }

    }

    public GameObject GetAudioObj(string name, float endTime, string key)
    {
        // Sounds are produced only when IsSharedWarfog(key) holds; otherwise this returns null and
        // PlayAudio plays nothing.
        if (BattleManager.Instance.IsSharedWarfog(key))
        {
            GameObject tmpObj = audioCacheObj.PlayCachePool(name, endTime, null);
            if (tmpObj == null)
            {
                return AddObjToAudioObj(name, endTime);
            }
            else
            {
                return tmpObj;
            }

        }

        return null;

    }

    public GameObject GetUIAudioObj(string name, float endTime)
    {
        GameObject tmpObj = audioCacheObj.PlayCachePool(name, endTime, null);
        if (tmpObj == null)
        {
            // Passing a path makes a cache miss load the bundle from Audio/UISD/ on the spot.
            return AddObjToAudioObj(name, endTime, "UISD");
        }
        else
        {
            return tmpObj;
        }
    }

    public GameObject AddObjToAudioObj(string name, float time, string path = "")
    {
        // When the bundle is found, the prefab with the same name is instantiated, added to the
        // pool and then passed to PlayCachePool with the time, as the pooled path does.
        AssetBundle tmp = audioBundle.GetT(name);
        if (tmp != null)
        {
            GameObject tmpObj = tmp.LoadAsset<GameObject>(name);
            if (tmpObj != null)
            {

                GameObject tempgo = GameObject.Instantiate(tmpObj) as GameObject;
                audioCacheObj.AddCacheCachePool(name, tempgo);
                audioCacheObj.PlayCachePool(name, time, null);
                return tempgo;
            }
        }
        else
        {
            string[] tmplist = { name };
            // Only whether path is empty matters; any non-empty value loads from Audio/UISD/. With
            // an empty path, the second lookup finds the same missing bundle and null is returned.
            if (path != string.Empty)
            {
                LoadAudioUIAssetBundle(tmplist, null);
            }
            tmp = audioBundle.GetT(name);
            if (tmp != null)
            {
                GameObject tmpObj = tmp.LoadAsset<GameObject>(name);
                if (tmpObj != null)
                {

                    GameObject tempgo = GameObject.Instantiate(tmpObj) as GameObject;
                    audioCacheObj.AddCacheCachePool(name, tempgo);
                    audioCacheObj.PlayCachePool(name, time, null);
                    return tempgo;
                }
            }
        }

        return null;
    }

    public void PlayAudio(string name, float endTime, string key)
    {
        GameObject obj = GetAudioObj(name, endTime, key);
        if (obj != null)
        {
            AudioSource tmpAudio = obj.GetComponent<AudioSource>();
            tmpAudio.Play();
            tmpAudio.playOnAwake = true;
        }

    }
    public void PlayUIAudio(string name, float endTime)
    {
        GameObject obj = GetUIAudioObj(name, endTime);
        if (obj != null)
        {
            AudioSource tmpAudio = obj.GetComponent<AudioSource>();
            tmpAudio.Play();
            tmpAudio.playOnAwake = true;
            obj.transform.SetParent(transform);
        }
    }

    public void PlayMusicInBattle(string name, bool isLoop = true)
    {
        RemoveCurrentPlay();
        // RemoveCurrentPlay runs first, so only one background track object exists at a time.
        GameObject obj = GetAudioObj(name, -1);
        audioMgr = obj.GetComponent<AudioSource>();
        audioMgr.loop = isLoop;
        audioMgr.volume = 0.4f;
        curMusicName = name.ToString();
        // The source and name are recorded even when muted, so a later IsOpenMusic(true) can start
        // this track.
        if (!musicPlay)
        {
            return;
        }
        audioMgr.Play();
        audioMgr.playOnAwake = true;
    }
    //移除当前播放的音频
    public void RemoveCurrentPlay()
    {
        // The old music object is removed from the pool before it is destroyed, also when a
        // scene load has destroyed it already, so the pool does not return a destroyed object.
        audioCacheObj.RemoveCacheCachePool(curMusicName);
        if (audioMgr != null)
        {
            Destroy(audioMgr.gameObject);
        }
    }

    public void Stop()
    {
        // Requires audioMgr from an earlier PlayMusicInBattle; the object is stopped but not
        // destroyed.
        audioMgr.Stop();
        // Taken out of the pool with its name, since the next PlayMusicInBattle destroys it.
        audioCacheObj.RemoveCacheCachePool(curMusicName);
        curMusicName = string.Empty;
        Debuger.Log("Stop background music");
    }

    public void IsOpenMusic(bool isClose)
    {
        // Passing true resumes with Play and false pauses, and musicPlay takes the same value;
        // audioMgr must already be set.
        if (!isClose)
        {
            audioMgr.Pause();

        }
        else
        {
            audioMgr.Play();
        }
        musicPlay = isClose;
    }
    public void ClearAll()
    {
        // Unload(true) also releases the assets loaded from each bundle; the maps are cleared only
        // after both loops have read them.
        foreach (AssetBundle item in audioBundle.GetTemp().Values)
        {
            item.Unload(true);
        }
        foreach (AssetBundle item in audioDpsBundle.GetTemp().Values)
        {
            item.Unload(true);
        }
        audioCacheObj.ClearAllCachePool();
        audioBundle.Clear();
        audioDpsBundle.Clear();
    }
    void OnDestroy()
    {
        ClearAll();
    }
}
