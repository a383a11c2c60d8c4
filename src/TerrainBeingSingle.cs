/*
 * Keeps per-map display state for terrain cells, sharing the terrainValue map passed in by its
 * owner. The Add methods attach items, buffs and shops to existing cells and record them in
 * itemBuff. RemoveTerrainItem dispatches by drop type, then calls RemoveItemBuff to reset the cell
 * and fly or destroy its object. It also loads decorative prefabs from cached asset bundles,
 * toggles them against the camera, and builds per-layer container objects under the role root.
 * Clear resets these registries.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using protobuf;

public class TerrainBeingSingle
{
    /// <summary>
    /// Held by reference, so cell changes made here are seen by the owner. Every Add or Remove
    /// method acts only on keys already in this map.
    /// </summary>
    private Dictionary<string, TerrainValue> terrainValue;
    //地图的大小
    private int mapSize;
    /// <summary>
    /// Nothing in this class adds to this list; Clear empties it.
    /// </summary>
    public List<ScenesCompentType> terrainObstacle = new List<ScenesCompentType>();
    //需过滤显示的组件
    public List<ScenesCompentType> terrainComponentEffect = new List<ScenesCompentType>();

    /// <summary>
    /// Keyed by cell key, so the object's name is later used as the cell key for fog checks.
    /// </summary>
    public SingletonDictionary<GameObject> itemBuff = new SingletonDictionary<GameObject>();//所有显示的buff key/格子的key
    /// <summary>
    /// Keyed by the drop id as a string (ebId.ToString()). This class only reads and removes
    /// entries; it never adds them.
    /// </summary>
    public SingletonDictionary<XyId> xyId = new SingletonDictionary<XyId>();//所有显示的buff key/bugDate
    //存储预设体
    private SingletonDictionary<AssetBundle> _BeingSingleMgr = new SingletonDictionary<AssetBundle>();
    //分层管理role/第几个格子/这个格子某一层的对象
    private SingletonDictionary<List<GameObject>> roleLayer = new SingletonDictionary<List<GameObject>>();

    public TerrainBeingSingle(Dictionary<string, TerrainValue> terrainValue)
    {
        this.terrainValue = terrainValue;
    }
    /// <summary>
    /// AllRoleLayer takes its own size argument rather than reading this value.
    /// </summary>
    public int MapSize
    {
        get
        {
            return mapSize;
        }
        set
        {
            mapSize = value;
        }
    }
    //设置显示的格子
    public IEnumerator UpdateTeamKey(List<WarFagRange> list, Action action=null)
    {
        //设置格子是否显示
        yield return 1;
        // Each yield of a plain number waits one frame, so view refresh, item visibility and
        // effect visibility run on successive frames, and action runs last.
        BattleManager.Instance.SetPlayerView();

        yield return 2;     
        //设置组件与特效
        TerrainItemIsView();
        yield return 2;
        EffectManager.Instance.EffectIsView();
        if (action!=null)
        {
            action();
        }
      
    }

    /// <summary>
    /// 道具buff显示设置
    /// </summary>
    public void TerrainItemIsView()
    {
        // Each object's name is passed as the cell key to both the fog check and SetSequence, so
        // objects stored here must be named by their cell key.
        foreach (GameObject go in itemBuff.GetTemp().Values)
        {
            if (BattleManager.Instance.IsSharedWarfog(go.name))
            {

                EffectManager.Instance.SetEffectHideOrShow(go, true);
                EffectManager.Instance.SetItemBuffHideOrShow(go, true);
                TerrainManager.Instance.SetSequence(go.name, true);
            }
            else
            {
                //ITEM是否显示
                EffectManager.Instance.SetEffectHideOrShow(go, false);
                EffectManager.Instance.SetItemBuffHideOrShow(go, false);
                TerrainManager.Instance.SetSequence(go.name, false);
            }
        }
    }
    /// <summary>
    /// 显示装饰性建筑物
    /// </summary>
    /// <param name="bundleName"></param>
    /// <param name="key"></param>
    /// <param name="bundelName1">两种文件读取方式</param>
    /// <returns></returns>
    public GameObject ShowBeingSingleGameObject(string bundleName, string key,string bundelName1 = "")
    {
        // AssetBundle converts to bool as "exists and not destroyed", so a cached bundle skips the
        // disk load. Only these bundle paths register the instance for camera culling; the sprite
        // fallback does not.
        if (_BeingSingleMgr.GetT(bundleName))
        {
            AssetBundle AB = _BeingSingleMgr.GetT(bundleName);
            GameObject prefab = UnityEngine.Object.Instantiate(AB.LoadAsset<GameObject>(bundleName));
            ScenesCompentType type = new ScenesCompentType();
            type.go = prefab;
            type.key = key;
            terrainComponentEffect.Add(type);
            return prefab;
        }
        else
        {
            
            // The asset inside the bundle must have the same name as the bundle.
            string assetbundle_path = GameManager.Instance.ResourceFolder + "ScenesComponent/" + bundleName;
            if (FileReadWrite.IsFileIn(assetbundle_path))
            {
                // Dependencies are loaded before the bundle itself so the instantiated prefab can
                // resolve them. The bundle stays cached until ClearSingleMgr.
                AssetBundleManifest manifest = AssetBundleManager.Instance.DownloadAssetBundleManifest();
                string[] relyingpath = manifest.GetAllDependencies("ScenesComponent/" + bundleName);
                AssetBundleManager.Instance.LoadEffectDependenceAsset("ScenesComponent/" + bundleName, manifest, relyingpath);
                AssetBundle AB = AssetBundleManager.Instance.LoadAEPrefabAssetByName("ScenesComponent/" + bundleName, manifest);
                GameObject prefab = UnityEngine.Object.Instantiate(AB.LoadAsset<GameObject>(bundleName));
                _BeingSingleMgr.AddTemp(bundleName, AB);
                ScenesCompentType type = new ScenesCompentType();
                type.go = prefab;
                type.key = key;
                terrainComponentEffect.Add(type);
                return prefab;
            }
            else
            {                
                // If no bundle file exists, a UI Image is built instead. It tries bundleName, then
                // bundelName1, and logs if neither sprite is found, returning an Image with a null
                // sprite.
                GameObject go = new GameObject();
                go.AddComponent<Image>();
                Sprite sprite = UIManager.Instance.ShowSprite("BeingSingle_Res", bundleName, "BeingSingle_Res");
                //两种文件读取方式
                if (sprite == null)
                {
                    sprite = UIManager.Instance.ShowSprite("BeingSingle_Res", bundelName1, "BeingSingle_Res");
                }
                go.GetComponent<Image>().sprite = sprite;
                go.GetComponent<Image>().raycastTarget = false;
                go.GetComponent<Image>().SetNativeSize();
                if (sprite == null)
                {
                    Debuger.Log("找不到sprite：" + bundelName1+"和"+ bundleName);
                }               
                return go;
            }
        }        
    }
    /// <summary>
    /// 添加频道物品
    /// </summary>
    public void AddItem(string key, GameObject obj, XyId item, GameObject objChid=null, int ebType=0, Sequence seq=null)
    {
        // Unknown keys are ignored entirely, including the itemBuff registration. objChid and seq
        // only overwrite when given, so an earlier child or sequence otherwise stays on the cell.
        if (terrainValue.ContainsKey(key))
        {
            terrainValue[key].IsMove = true;
            terrainValue[key].obj = obj;           
            terrainValue[key].xyId = item;
            terrainValue[key].xyIdType = ebType;
            if (objChid!=null)
            {
                terrainValue[key].objClid = objChid;
            }
           
            itemBuff.AddTemp(key, obj);
            if (seq!=null)
            {
                terrainValue[key].seq = seq;
            }

        }
    }
    /// <summary>
    /// 添加频道BUFF
    /// </summary>
    public void AddBuff(string key, GameObject obj, XyId item, int ebType = 0, Sequence seq = null)
    {
        // Same as AddItem but with no child object.
        if (terrainValue.ContainsKey(key))
        {
            terrainValue[key].IsMove = true;
            terrainValue[key].obj = obj;
            terrainValue[key].xyId = item;
            terrainValue[key].xyIdType = ebType;
            if (seq != null)
            {
                terrainValue[key].seq = seq;
            }
            itemBuff.AddTemp(key, obj);

        }
    }
    /// <summary>
    /// 添加频道商店
    /// </summary>
    public void AddShop(string key)
    {
        // A shop only marks an existing cell as movable; no object is recorded.
        if (terrainValue.ContainsKey(key))
        {
            terrainValue[key].IsMove = true;
        }
    }

    /// <summary>
    /// 移除地图上的buffer
    /// type=1--物品  type=2--盾牌--type=3--经验石--4钻石
    /// </summary>
    public void RemoveItemBuff(string key, int type, string itemName, Transform target = null, int roleId = 0)
    {
        // The drop id is read before the cell is reset so the type-1 callback can still send it.
        XyId need = terrainValue.ContainsKey(key) ? terrainValue[key].xyId : null;
        if (terrainValue.ContainsKey(key))
        {
            //套装绿光粒子飞到目标点
            terrainValue[key].type = TerrainType.Null;
            terrainValue[key].xyId = null;
            terrainValue[key].xyIdType = 0;
            if (type == 1)
            {
                if (terrainValue[key].objClid != null)
                {
                    // The child effect is moved under effectFront before it leaves the play list.
                    terrainValue[key].objClid.transform.SetParent(TerrainManager.Instance.effectFront);
                    EffectManager.Instance.effectObj.RemovePlayList(terrainValue[key].objClid, itemName);
                    terrainValue[key].objClid = null;
                }
                GameObject flyObj = terrainValue[key].obj;
                if (roleId == PlayerManager.Instance.user.id)
                {
                    // The callback uses the object captured before the tween starts, so it destroys
                    // the flown object even if the cell holds a new one by then.
                    UIManager.Instance.SetTweenFly(flyObj, target, 200, true, 1, () =>
                    {
                          MsgCenter msg = MsgCenter.Instance;
                          // For the local player only, message 2073 carries the flown sprite and
                          // the captured drop id once the tween ends.
                          msg.SendToMsg(new MsgBaseObject(2073,flyObj.GetComponent<Image>().sprite, need));
                          need = null;                        
                          UnityEngine.Object.Destroy(flyObj);
                      });
                }
                else if (target != null)
                {
                    // Other players' pickups fly to target without the message. With no target,
                    // the object is destroyed at once.
                    UIManager.Instance.SetTweenFly(flyObj, target, 200, false, 1, () =>
                    {
                        UnityEngine.Object.Destroy(flyObj);
                    });
                }
                else
                {
                    UnityEngine.Object.Destroy(terrainValue[key].obj);
                }
            }
            //清除tew对象
            if (terrainValue[key].seq != null)
            {
                // Passing true completes the DOTween sequence before killing it, so it ends in its
                // final state instead of stopping midway.
                TweenExtensions.Kill(terrainValue[key].seq, true);
                terrainValue[key].seq = null;
            }

        }
    }
    /// <summary>
    /// 设置地图斜线格子
    /// </summary>
    public void SetMapRangeMix(string key)
    {
        if (terrainValue.ContainsKey(key))
        {
            // Already-mixed cells return early, so repeat calls are harmless.
            if (terrainValue[key].type == TerrainType.MapMix)
            {
                return;
            }
            terrainValue[key].type = TerrainType.MapMix;
            terrainValue[key].IsMove = false;
            terrainValue[key].isMixMap = true;
            if (terrainValue[key].obj != null && terrainValue[key].xyId != null)
            {
                // Any object on the cell is removed with roleId -1 and no target transforms, so
                // type-1 objects that do not belong to the local player are destroyed in place.
                RemoveTerrainItem(terrainValue[key].xyId.pid, terrainValue[key].xyIdType, key, -1);
            }
        }
    }
    /// <summary>
    /// 场景组件装饰性建筑物的显示与隐藏
    /// </summary>
    public void TerrainCompentEffectIsView(Camera mainCamera)
    {
        // SetActive is only called when the visibility actually changes.
        for (int i = 0; i < terrainComponentEffect.Count; i++)
        {
            if (AxisConverter.GetBgView(terrainComponentEffect[i].go.transform, mainCamera, TerrainManager.Instance.role))
            {
                if (!terrainComponentEffect[i].go.activeSelf)
                {
                    terrainComponentEffect[i].go.SetActive(true);
                }
            }
            else
            {
                if (terrainComponentEffect[i].go.activeSelf)
                {
                    terrainComponentEffect[i].go.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// 分层级
    /// </summary>
    public void AllRoleLayer(int mapSize)
    {
        // For example, mapSize 3 makes containers named "0", "1" and "2" at sibling indexes 1, 2
        // and 3 under the role root.
        for (int i = 0; i < mapSize; i++)
        {
            GameObject go = new GameObject();
            go.transform.SetParent(TerrainManager.Instance.role);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.name = i.ToString();
            go.transform.SetSiblingIndex(i + 1);
            List<GameObject> temp = new List<GameObject>();
            temp.Add(go);
            roleLayer.AddTemp(i.ToString(), temp);
        }
    }
    /// <summary>
    /// 设置一个层级里格子的父集
    /// </summary>
    public void SetRoleLayerParent(string layer, GameObject go)
    {
        if (roleLayer.GetT(layer)!=null)
        {
            // Unknown layers are only logged, and go is left where it was.
            go.transform.SetParent(roleLayer.GetT(layer)[0].transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            roleLayer.GetT(layer).Add(go);
            // Each object is renamed to its index in the layer list. The first child becomes "1"
            // because the container holds index 0, and RoleLayerSort later reads these names.
            go.name = (roleLayer.GetT(layer).Count-1).ToString();
        }
        else
        {
            Debuger.Log("没有此层：" + layer); 
        }

    }
    /// <summary>
    /// 层级排序
    /// </summary>
    public void AllRoleLayerSort()
    {
        foreach (List<GameObject> temp in roleLayer.GetTemp().Values)
        {
            RoleLayerSort(temp);
        }
    }
    //对每一层进行排序
    private void RoleLayerSort(List<GameObject> array)
    {
        // Starting at 1 skips the container. For a list [container, a "1", b "2"], a gets sibling
        // index 1 and b gets 2. int.Parse throws if a name has been changed to a non-number.
        for (int i = 1; i < array.Count; i++)
        {
            int index = int.Parse(array[i].name);
            array[i].transform.SetSiblingIndex(index);
        }
    }
    /// <summary>
    /// 团队女神技能命中需要
    /// </summary>
    /// <param name="ebId"></param>
    /// <param name="ebType">1--物品  2--盾牌</param>
    public void RemoveTerrainItem(long ebId, int ebType, string key, int roleId , Transform openBag=null, Transform roleHead=null)
    {
        // Dispatches on drop type: 1 is an item, 2 a shield buff, 3 an experience stone and 4 a
        // diamond. Other values do nothing.
        if (ebType==1)
        {
            string type=string.Empty;
          
            XyId xyId = this.xyId.GetT(ebId.ToString());
            if (xyId != null)
            {
                GoodsItemSheet sh = GoodsItemSheet.Get(xyId.id.ToString());
                if (sh != null)
                {
                    // The item-type string becomes the play-list name used when RemoveItemBuff
                    // releases the child effect. It stays empty if the id or sheet row is missing.
                    type = ItemType.GetItemType(sh.Stratum);
                    if (roleId == PlayerManager.Instance.user.id)
                    {
                        MsgCenter msg = MsgCenter.Instance;
                        //UI界面打开
                        msg.SendToMsg(new MsgBaseObject(2315, xyId));
                    }
                }
            }
            // For type 1, registry cleanup and the cell reset happen even when the sheet lookups
            // fail. openBag is the fly target.
            itemBuff.RemoveTemp(key);
            this.xyId.RemoveTemp(ebId.ToString());
            RemoveItemBuff(key, ebType, type, openBag, roleId);
        }
        else if (ebType == 2)
        {
            XyId xyId = this.xyId.GetT(ebId.ToString());
            if (xyId != null)
            {
                SlgBuffSheet slgBuff = SlgBuffSheet.Get(xyId.id);
                if (slgBuff != null)
                {
                    // The buff's visual effect is released from the play list under the sheet's
                    // DropIcon name.
                    GameObject objChid = (GameObject)itemBuff.GetT(key);
                    if (objChid != null)
                    {
                        EffectManager.Instance.effectObj.RemovePlayList(objChid, slgBuff.DropIcon);
                    }
                }
            }
            itemBuff.RemoveTemp(key);
            this.xyId.RemoveTemp(ebId.ToString());
            RemoveItemBuff(key, ebType, string.Empty);
        }
        else if (ebType == 3)
        {
            XyId xyId = this.xyId.GetT(ebId.ToString());
            if (xyId != null)
            {
                ExpBallSheet slgEXP = ExpBallSheet.Get(xyId.id);
                if (slgEXP != null)
                {
                    GameObject objChid = (GameObject)itemBuff.GetT(key);
                    if (objChid != null)
                    {
                        if (roleHead!=null)
                        {
                            if (roleId==PlayerManager.Instance.user.id)
                            {
                                // Experience stones fly to roleHead. The flag passed to
                                // SetTweenFly is true only for the local player, and the effect
                                // leaves the play list when the tween ends.
                                UIManager.Instance.SetTweenFly(objChid, roleHead, 150, true, 3, () =>
                                {
                                    EffectManager.Instance.effectObj.RemovePlayList(objChid, slgEXP.DropIcon);
                                });
                            }
                            else
                            {
                                UIManager.Instance.SetTweenFly(objChid, roleHead, 150, false, 3, () =>
                                {
                                    EffectManager.Instance.effectObj.RemovePlayList(objChid, slgEXP.DropIcon);
                                });
                            }                            
                        }
                        else
                        {                            
                            EffectManager.Instance.effectObj.RemovePlayList(objChid, slgEXP.DropIcon);
                        }                       
                    }
                    // Unlike the other types, cleanup for type 3 only runs when both the drop id
                    // and its ExpBallSheet row exist.
                    itemBuff.RemoveTemp(key);
                    this.xyId.RemoveTemp(ebId.ToString());
                    RemoveItemBuff(key, ebType, string.Empty);
                }
            }
        }
        else if (ebType == 4)
        {
            XyId xyId = this.xyId.GetT(ebId.ToString());
            if (xyId != null)
            {

                GameObject objChid = (GameObject)itemBuff.GetT(key);
                if (objChid != null)
                {
                    if (roleHead != null)
                    {
                        if (roleId == PlayerManager.Instance.user.id)
                        {
                            // Diamonds use the fixed play-list name "dropdiamond", so no sheet
                            // lookup is needed.
                            UIManager.Instance.SetTweenFly(objChid, roleHead.transform, 150, true, 4, () =>
                            {
                                EffectManager.Instance.effectObj.RemovePlayList(objChid, "dropdiamond");
                            });
                        }
                        else
                        {
                            UIManager.Instance.SetTweenFly(objChid, roleHead.transform, 150, false, 4, () =>
                            {
                                EffectManager.Instance.effectObj.RemovePlayList(objChid, "dropdiamond");
                            });
                        }
                    }
                    else
                    {
                        EffectManager.Instance.effectObj.RemovePlayList(objChid, "dropdiamond");
                    }
                }
            }
            // Type 4 cleanup runs even if the drop id is unknown.
            itemBuff.RemoveTemp(key);
            this.xyId.RemoveTemp(ebId.ToString());
            RemoveItemBuff(key, ebType, string.Empty);

        }
    }
    /// <summary>
    /// 清空预设体
    /// </summary>
    public void ClearSingleMgr()
    {
        foreach (AssetBundle AB in _BeingSingleMgr.GetTemp().Values)
        {
            // Unload(true) also unloads the assets loaded from each bundle, so anything still
            // using them loses those assets.
            AB.Unload(true);
        }
        _BeingSingleMgr.Clear();
    }
    public void Clear()
    {
        // The shared terrainValue map is left as it is, because its owner holds it.
        itemBuff.Clear();
        xyId.Clear();
        terrainObstacle.Clear();
        ClearSingleMgr();
        terrainComponentEffect.Clear();
        roleLayer.Clear();
    }
}
