/*
 * Keeps a grid of isometric map cells keyed by "x,y" strings, where each TerrainValue records the
 * cell's occupant, walkability, type and attached objects, and the TerrainManager singleton owns
 * that grid. LoadTerrain builds the cells from sheet tables for the chosen map type, gives each
 * cell a sort object in a layer named by its x+y diagonal, and marks obstacles read from JSON in
 * cached asset bundles. Other game code then calls the mutators as roles move, resources and
 * barriers appear or vanish, and skill targets are highlighted. SetTerrainPos, GetTerrainPos and
 * GetStringKey convert between keys and positions using the 53/37 tile offsets. ClearAll empties
 * the grid, unloads the bundles and clears the layer helper before another map is loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using RedStone;
using System;
using LitJson;
using UnityEngine.UI;
using protobuf;

/// <summary>
/// State of one grid cell: who stands on it, whether it can be entered, what kind of cell it is,
/// and the scene objects tied to it.
/// </summary>
public class TerrainValue
{
    public RoleBase role;//该地形上是否存在角色
    private bool isMove;//是否可以移动到该格子

    /// <summary>
    /// Footprint keys of a large role anchored on this cell; LoadRoleTerrain fills it with the
    /// eight neighbours for size-3 monsters and RemoveRoleTerrain frees them.
    /// </summary>
    public List<string> listTeam = new List<string>();//组合角色的列表

    private bool isShowInfo;//该角色是否显示信息
    private bool isShowSkillChiose;
    private Color skillChiose_Color;
    private Color skillRange_Color;

    public Zy zy;
    public XyId xyId;//星域资源

    public int xyIdType;


    public GameObject objClid;//残血资源

    /// <summary>
    /// When set, the IsMove getter reports the cell as blocked, unless the stealth case below
    /// applies first.
    /// </summary>
    public bool isMixMap;

    public Sequence seq;

    public Image terrain;
    public TerrainType type;
    public GameObject obj;
    public GameObject barrier;
    public int range;
    public GameObject terrainSortObj;

    public TerrainValue()
    {

    }

    //构造函数
    public TerrainValue(RoleBase t_Role, bool t_IsMove, Image t_Terrain, TerrainType t_Type, GameObject terrainSortObj = null)
    {
        role = t_Role;
        isMove = t_IsMove;
        terrain = t_Terrain;
        type = t_Type;
        obj = null;
        this.terrainSortObj = terrainSortObj;
    }

    /// <summary>
    /// Walkability read by the rest of the game; the getter can override the stored flag, so
    /// reading IsMove right after setting it may not return the value just written.
    /// </summary>
    public bool IsMove
    {
        get
        {
            // A cell holding a stealthed enemy reports as walkable so the hidden unit does not
            // reveal itself by blocking movement; this test runs before the isMixMap check, so it
            // wins even on a mix map.
            if (role != null && type == TerrainType.Null)
            {
                if (!role.IsMyTeam() && role.Buff.IsBuff(RoleBuff.Stealth))
                {
                    return true;
                }
            }
            if (isMixMap) return false;

            return isMove;
        }
        set
        {
            isMove = value;
        }
    }

    /// <summary>
    /// Whether the occupant's info panel should be shown, worked out from the current role and type
    /// on each read.
    /// </summary>
    public bool IsShowInfo
    {
        // The getter overwrites the backing field on every read, so a value given to the setter
        // lasts only until the next read: true only for a Null-type cell holding a visible role.
        get
        {
            if (role != null && type == TerrainType.Null)
            {
                if (!role.IsMyTeam() && role.Buff.IsBuff(RoleBuff.Stealth))
                {
                    isShowInfo = false;
                }
                else
                {
                    isShowInfo = true;
                }
            }
            else
            {
                isShowInfo = false;
            }


            return isShowInfo;

        }
        set
        {
            isShowInfo = value;
        }
    }



    /// <summary>
    /// Highlight state for skill targeting; the setter also changes visuals according to the cell
    /// type.
    /// </summary>
    public bool IsShowSkillChiose
    {
        get
        {
            return isShowSkillChiose;
        }
        set
        {
            isShowSkillChiose = value;
            // A Null-type cell reaches this with a role present because SetTerrainSkillChiose only
            // calls the setter when a role exists or the cell is an obstacle.
            if (type == TerrainType.Null)
            {
                role.GetAnimator().SetRoleColor();
            }
            if (type == TerrainType.crystal)
            {
                if (value)
                {
                    role.GetHpView().SetCrystalSkillChiose();
                }
                if (!value)
                {
                    role.GetHpView().GetCrystalSkillChiose();
                }
            }
            // Obstacle cells tint their barrier image to (1, 0.5, 0.5, 1) and put back the saved
            // colour when unset.
            if (type == TerrainType.obstacle)
            {
                if (value && barrier != null && barrier.GetComponent<Image>() != null)
                {
                    // The original colour is saved only when the image is not already tinted, so
                    // setting true twice does not save the tint as the colour to restore.
                    if (barrier.GetComponent<Image>().color != new Color(1, 0.5f, 0.5f, 1))
                        skillChiose_Color = new Color(barrier.GetComponent<Image>().color.r, barrier.GetComponent<Image>().color.g, barrier.GetComponent<Image>().color.b, barrier.GetComponent<Image>().color.a);
                    barrier.GetComponent<Image>().color = new Color(1, 0.5f, 0.5f, 1);
                }

                // Restores whatever colour was last saved; if true was never set,
                // skillChiose_Color is still the default Color.
                if (barrier != null && !value && barrier.GetComponent<Image>() != null)
                {
                    barrier.GetComponent<Image>().color = skillChiose_Color;
                }
            }
        }
    }
}

/// <summary>
/// Scene singleton holding the cell dictionary and the layer containers that map objects are
/// parented to.
/// </summary>
public class TerrainManager : ManagerBase
{
    private TerrainBeingSingle terrainBeingSingle;
    public static TerrainManager Instance;
    private Transform terrain;
    public Transform role;
    private Transform move;
    public Transform effectFront;
    private Transform effectBehide;
    private Transform skillRange;
    private Transform moveRule;
    private Transform skill;
    private Transform theArtlice;
    private Transform Crystal;
    private Transform PlayerUI;
    private Transform PlayerFont;
    private Transform CrystalUI;
    private Transform UIChat;
    public Transform terrainItem;

    /// <summary>
    /// Every cell keyed "x,y"; AddTerrain keeps the first entry for a key, so cells from an earlier
    /// load remain until ClearAll.
    /// </summary>
    public Dictionary<string, TerrainValue> terrainValue = new Dictionary<string, TerrainValue>();
    Transform cameraPos;

    SingletonDictionary<AssetBundle> obstacleMgr = new SingletonDictionary<AssetBundle>();
    /// <summary>
    /// Half-tile offsets of the isometric projection: cell (x, y) sits at ((y - x) * 53, -(y + x) *
    /// 37) in layer space.
    /// </summary>
    public const int moveX = 53;
    public const int moveY = 37;
    public const int vectorZ = 0;
    public const int roleZ = -300;
    public const int effectZ = -200;

    /// <summary>
    /// Filled only by the Map50V50 case of LoadTerrain from the "map3_csd_a" and "map3_csd_b"
    /// bundles; otherwise they stay empty.
    /// </summary>
    public Dictionary<string, MapDatas> csdA = new Dictionary<string, MapDatas>();
    public Dictionary<string, MapDatas> csdB = new Dictionary<string, MapDatas>();

    Transform moveRangePos;

    /// <summary>
    /// Origin offset that GetStringKey subtracts before inverting the projection.
    /// </summary>
    public int width = -990, height = 1420;

    /// <summary>
    /// Lazily creates the layer helper from the cell dictionary, so it must not run before the
    /// dictionary exists; field initialisers guarantee that.
    /// </summary>
    public TerrainBeingSingle GetTerrainBeingSingle()
    {
        if (terrainBeingSingle == null)
        {
            terrainBeingSingle = new TerrainBeingSingle(terrainValue);
        }
        return terrainBeingSingle;
    }

    /// <summary>
    /// Sets the static Instance and finds the named child containers; Instance stays null until
    /// Awake, and any missing child leaves its field null, so later SetParent calls to it fail.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        terrain = transform.Find("Terrain");
        move = transform.Find("moveRange");
        role = transform.Find("Player");
        effectFront = transform.Find("effectFront");
        effectBehide = transform.Find("effectBehide");
        skillRange = transform.Find("skillRange");
        moveRule = transform.Find("moveRule");
        skill = transform.Find("skill");
        theArtlice = transform.Find("theArtlice");
        Crystal = transform.Find("Crystal");
        PlayerUI = transform.Find("UISlider/PlayerUI");
        PlayerFont = transform.Find("UISlider/PlayerFont");
        CrystalUI = transform.Find("UISlider/CrystalUI");
        UIChat = transform.Find("UIChat");
        terrainItem = transform.Find("TerrainItem");
        cameraPos = transform.Find("Main Camera");
        moveRangePos = transform.Find("moveRange");
    }

    /// <summary>
    /// Messages addressed to this manager are handled locally; all others go through MsgCenter.
    /// </summary>
    public void SendMsg(MsgBase msg)
    {
        if (msg.GetManager() == ManagerId.TerranManager)
            ProcessEvent(msg);
        else
            MsgCenter.Instance.SendToMsg(msg);
    }

    /// <summary>
    /// Loads a map data bundle and caches it under its name; on failure it only logs, so
    /// GetMapObstacleDic ends up returning an empty dictionary.
    /// </summary>
    public void LoadAssetBundleMapObstacle(MapType type, string name, int mapId = 0, int subMap = 0)
    {
        AssetBundle SpriteAssets = AssetBundleManager.Instance.LoadTerrainObject(type, name, mapId, subMap);
        if (SpriteAssets != null)
        {
            obstacleMgr.AddTemp(name, SpriteAssets);
        }
        else
        {
            Debuger.Log("加载地图配置失败：" + type + "/" + name);
        }
    }


    /// <summary>
    /// Reads a TextAsset named like its bundle and parses its JSON into a string-keyed dictionary,
    /// loading the bundle on first use and reusing the cached one later.
    /// </summary>
    public Dictionary<string, T> GetMapObstacleDic<T>(MapType type, string bundleName, int mapId = 0, int subMap = 0)
    {
        if (obstacleMgr.GetT(bundleName))
        {
            TextAsset temp = obstacleMgr.GetT(bundleName).LoadAsset<TextAsset>(bundleName);
            Dictionary<string, T> temp_Dic = JsonMapper.ToObject<Dictionary<string, T>>(temp.text);
            if (temp_Dic != null) return temp_Dic;
        }
        else
        {
            LoadAssetBundleMapObstacle(type, bundleName, mapId, subMap);
            if (obstacleMgr.GetT(bundleName))
            {
                TextAsset temp = obstacleMgr.GetT(bundleName).LoadAsset<TextAsset>(bundleName);
                Dictionary<string, T> temp_Dic = JsonMapper.ToObject<Dictionary<string, T>>(temp.text);
                if (temp_Dic != null) return temp_Dic;
            }
         }
        // Returning an empty dictionary instead of null lets the loops in LoadTerrain just do
        // nothing when the data is missing.
        return new Dictionary<string, T>();
    }

    /// <summary>
    /// Inverse of the cell projection: shift by (width, height), divide by the tile offsets, and
    /// solve for x and y.
    /// </summary>
    public string GetStringKey(Vector2 pos)
    {
        // With a = dx / 53 = y - x and b = dy / 37 = -(y + x), (a - b) / 2 gives y and -(b + y)
        // gives x. Example: pos (-937, 1235) gives a = 1, b = -5, r = 3 and key "2,3". The int
        // casts truncate toward zero.
        int r = (int)((((pos.x - width) / moveX) - ((pos.y - height) / moveY)) / 2);
        return -(int)(((pos.y - height) / moveY) + r) + "," + r;
    }

    /// <summary>
    /// Reparents the object to its layer container, then places it on the cell; roles are also
    /// reparented to the sort object of their footprint centre so they draw in diagonal order.
    /// </summary>
    public void SetTerrainPos(string key, GameObject go, TransType type, int offest = 0, int w = 0, int h = 0)
    {
        string[] tempValueString = key.Split(',');
        int tempX = int.Parse(tempValueString[0]);
        int tempY = int.Parse(tempValueString[1]);
        go = SetTerrainPos(go, type);

        // For a w by h role, the sort cell is the footprint centre: w = 3 adds (3 - 1) / 2 = 1, so
        // anchor "4,5" becomes "5,5"; w of 0, 1 or 2 adds nothing.
        if (type == TransType.Role)
        {
            int lastX = tempX;
            int lastY = tempY;
            if (w != 0)
            {
                lastX = lastX + ((w - 1) / 2);
            }
            if (h != 0)
            {
                lastY = lastY + ((h - 1) / 2);
            }
            string tempKey = lastX.ToString() + "," + lastY.ToString();
            // An off-grid centre is clamped into [0, MapSize - 1] on each axis; MapSize is
            // assigned in LoadTerrain's BeingSingle case.
            if (!terrainValue.ContainsKey(tempKey))
            {
                if (lastX <= 0)
                {
                    lastX = 0;
                }
                if (lastX >= GetTerrainBeingSingle().MapSize)
                {
                    lastX = GetTerrainBeingSingle().MapSize - 1;
                }
                if (lastY <= 0)
                {
                    lastY = 0;
                }
                if (lastY >= GetTerrainBeingSingle().MapSize)
                {
                    lastY = GetTerrainBeingSingle().MapSize - 1;
                }
                tempKey = lastX.ToString() + "," + lastY.ToString();
            }
            // Throws if even the clamped key is not a cell, for example when MapSize does not
            // match the loaded grid.
            go.transform.SetParent(terrainValue[tempKey].terrainSortObj.transform);
            if (go.GetComponents<RoleBase>() != null)
            {
                go.transform.SetAsLastSibling();
            }
            else if (terrainValue[tempKey].type == TerrainType.obstacle)
            {
                go.transform.SetAsLastSibling();
            }
            else
            {
                go.transform.SetAsFirstSibling();
            }
        }
        // Position always comes from the anchor key, not the centre used for sorting; offest
        // shifts the object vertically, e.g. key "2,3" with offest 10 gives (53, -175, 0).
        go.transform.localPosition = new Vector3((tempY - tempX) * moveX, -(tempY + tempX) * moveY + offest, vectorZ);

        // Front effects are brought forward to z -200.
        if (type == TransType.EffectFront)
        {
            go.transform.localPosition = new Vector3((tempY - tempX) * moveX, -(tempY + tempX) * moveY + offest, effectZ);
        }
       
        go.transform.localScale = Vector3.one;
        // Overrides the zero rotation set by the switch for Move and gives move and skill range
        // tiles a 45 degree tilt.
        if (type == TransType.Move || type == TransType.SkillRange)
        {
            go.transform.localEulerAngles = new Vector3(45, 0, 45);
        }
    }

    public void RoleSort(string key, GameObject go)
    {
        go.transform.SetParent(terrainValue[key].terrainSortObj.transform);
        go.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Chooses the layer container for each object kind and returns the same object so the caller
    /// can chain on it.
    /// </summary>
    public GameObject SetTerrainPos(GameObject go, TransType type)
    {
        switch (type)
        {
            case (TransType.Move):
                go.transform.localEulerAngles = new Vector3(0, 0, 0);
                break;
            case (TransType.Role):
                // The parent check avoids a needless SetParent when the object is already in
                // place.
                if (go.transform.parent != role) go.transform.SetParent(role);
                go.transform.localEulerAngles = new Vector3(0, 0, 0);
                break;
            case (TransType.Terrain):
                if (go.transform.parent != terrain) go.transform.SetParent(terrain);
                break;
            case (TransType.EffectFront):
                if (go.transform.parent != effectFront) go.transform.SetParent(effectFront);
                break;
            case (TransType.EffectBehide):
                if (go.transform.parent != effectBehide) go.transform.SetParent(effectBehide);
                break;
            // SkillRange and WarFog objects keep their current parent.
            case (TransType.SkillRange):
                break;
            case (TransType.SkillWarming):
                if (go.transform.parent != move) go.transform.SetParent(move);
                break;
            case (TransType.moveRule):
                if (go.transform.parent != moveRule) go.transform.SetParent(moveRule);
                break;
            case (TransType.Skill):
                if (go.transform.parent != skill) go.transform.SetParent(skill);
                break;
            case (TransType.theArtlice):
                if (go.transform.parent != theArtlice) go.transform.SetParent(theArtlice);
                break;
            case (TransType.Crystal):
                if (go.transform.parent != Crystal) go.transform.SetParent(Crystal);
                break;
            case (TransType.PlayerUI):
                if (go.transform.parent != PlayerUI) go.transform.SetParent(PlayerUI);
                break;
            case (TransType.PlayerFont):
                if (go.transform.parent != PlayerFont) go.transform.SetParent(PlayerFont);
                break;
            case (TransType.CrystalUI):
                if (go.transform.parent != CrystalUI) go.transform.SetParent(CrystalUI);
                break;
            case (TransType.UIChat):
                if (go.transform.parent != UIChat) go.transform.SetParent(UIChat);
                break;
            case (TransType.WarFog):
                break;

            case (TransType.TerrainItem):
                if (go.transform.parent != terrainItem) go.transform.SetParent(terrainItem);
                break;
            default:
                break;        
                   
        }
        return go;
    }

    /// <summary>
    /// Layer-space position of a cell with z 0, with no object moved; "2,3" gives (53, -185, 0).
    /// </summary>
    public Vector3 GetTerrainPos(string key)
    {
        string[] tempValueString = key.Split(',');
        int tempX = int.Parse(tempValueString[0]);
        int tempY = int.Parse(tempValueString[1]);

        return new Vector3((tempY - tempX) * moveX, -(tempY + tempX) * moveY, vectorZ);
    }

    /// <summary>
    /// Gets a cell's world position by moving the given object into the terrain container at z -300
    /// and reading its transform, so the object stays there afterwards.
    /// </summary>
    public Vector3 GetTerrainPos(string key, GameObject go)
    {
        string[] tempValueString = key.Split(',');
        int tempX = int.Parse(tempValueString[0]);
        int tempY = int.Parse(tempValueString[1]);
        go.transform.SetParent(terrain);
        go.transform.localPosition = new Vector3((tempY - tempX) * moveX, -(tempY + tempX) * moveY, roleZ);
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;
        return go.transform.position;
    }

    /// <summary>
    /// The name is read as "&lt;a&gt;X&lt;b&gt;_..." and gives a cell offset of (a - 1, b - 1) from
    /// currentKey; the result is the midpoint between pos and that cell.
    /// </summary>
    public Vector3 GetOffsetPos(string name, Vector3 pos, string currentKey)
    {
        string[] tempString1 = name.Split('_');
        string[] tempString2 = tempString1[0].Split('X');
        int tempX = int.Parse(tempString2[0]);
        int tempY = int.Parse(tempString2[1]);

        string[] tempValueString = currentKey.Split(',');
        int currentX = int.Parse(tempValueString[0]);
        int currentY = int.Parse(tempValueString[1]);

        string key; 
        Vector3 vector;

        // Example: name "3X2_x" with current "4,4" gives key "6,5", whose position is (-53, -407,
        // 0).
        key = (currentX + tempX - 1).ToString() + "," + (currentY + tempY - 1).ToString();
        vector = GetTerrainPos(key);
        // Midpoint in x and y with z forced to 0; the cell position is in layer space, so pos is
        // expected in the same space.
        return new Vector3(pos.x + (vector.x - pos.x) / 2, pos.y + (vector.y - pos.y) / 2, 0);
    }

    /// <summary>
    /// Moves occupancy from one cell to another; the role's transform and any listTeam footprint
    /// are not touched here.
    /// </summary>
    public void MoveChangeKey(string oldKey, string newKey)
    {
        // Without this guard, equal keys would clear the role just assigned, since the old-cell
        // reset runs last.
        if (oldKey == newKey) return;
        terrainValue[newKey].role = terrainValue[oldKey].role;
        terrainValue[newKey].IsMove = false;
        terrainValue[newKey].type = TerrainType.Role;
        terrainValue[oldKey].role = null;
        terrainValue[oldKey].IsMove = true;
        terrainValue[oldKey].type = TerrainType.Null;
    }

    /// <summary>
    /// Frees a cell for movement without clearing its role reference.
    /// </summary>
    public void StarMoveChange(string terrainKey)
    {
        terrainValue[terrainKey].IsMove = true;
        terrainValue[terrainKey].type = TerrainType.Null;

    }

    /// <summary>
    /// Resource cells stay walkable and become Null type, with the resource object and Zy data
    /// stored on the cell.
    /// </summary>
    public void SetTerrainResources(string key, GameObject obj, Zy res)
    {
        if (terrainValue.ContainsKey(key))
        {
            terrainValue[key].IsMove = true;
            terrainValue[key].obj = obj;
            terrainValue[key].type = TerrainType.Null;
            terrainValue[key].zy = res;
        }
        else
        {
            Debuger.Log("没有这个key：" + key);
        }
    }

    /// <summary>
    /// Destroys the resource object but keeps the reference in obj; missing keys are ignored
    /// silently.
    /// </summary>
    public void RemoveTerrainResources(string key)
    {
        if (terrainValue.ContainsKey(key))
        {
            terrainValue[key].IsMove = true;
            terrainValue[key].type = TerrainType.Null;
            terrainValue[key].zy = null;
            if (terrainValue[key].obj != null)
            {
                Destroy(terrainValue[key].obj);
            }
        }
    }

    /// <summary>
    /// Blocks a cell with a barrier object; an existing occupant is flagged isReplace but stays in
    /// role.
    /// </summary>
    public void SetBarrierKey(string key, GameObject obj)
    {
        if (terrainValue.ContainsKey(key))
        {
            if (terrainValue[key].role != null)
            {
                terrainValue[key].role.isReplace = true;
            }
            terrainValue[key].IsMove = false;
            terrainValue[key].barrier = obj;
            terrainValue[key].type = TerrainType.obstacle;
        }
        else
        {
            Debuger.Log("没有这个key：" + key);
        }
    }

    /// <summary>
    /// 添加障碍物
    /// </summary>
    /// <param name="tempKey"></param>
    public void AddObstacle(string tempKey)
    {
        // Unlike SetBarrierKey no barrier object is stored, so RemoveBarrier later has nothing to
        // destroy for this cell.
        if (terrainValue.ContainsKey(tempKey))
        {
            terrainValue[tempKey].type = TerrainType.obstacle;
            terrainValue[tempKey].IsMove = false;
        }
    }
    /// <summary>
    /// 移除障碍物
    /// </summary>
    /// <param name="key"></param>
    public void RemoveBarrier(string key)
    {
        if (terrainValue.ContainsKey(key))
        {
            // Frees the cell and destroys the barrier object; the barrier field keeps the
            // destroyed reference.
            terrainValue[key].IsMove = true;
            terrainValue[key].type = TerrainType.Null;
            if (terrainValue[key].barrier != null)
            {
                Destroy(terrainValue[key].barrier);
            }
        }
    }

    /// <summary>
    /// 加载地图地形
    /// </summary>
    /// <param name="type"></param>
    /// <param name="mapId"></param>
    public IEnumerator LoadTerrain(MapType type, string mapId, Action action = null)
    {
        // Waits a frame before building; as a coroutine, action runs only after every yield has
        // finished.
        yield return 0;
        switch (type)
        {
            case MapType.Map3V3:
                MapSheet map = MapSheet.Get(mapId);
                // One layer for each x+y diagonal; indices 0 to MapX + MapY - 2 fit in MapX + MapY
                // layers, so later rows draw above earlier ones.
                GetTerrainBeingSingle().AllRoleLayer(map.MapX + map.MapY);
                for (int y = 0; y < map.MapX; y++)
                {
                    for (int x = 0; x < map.MapY; x++)
                    {
                        // Only the 3V3 build yields here, taking one frame per cell; the other map
                        // types build the whole grid within a frame.
                        yield return 0;
                        // The first key coordinate runs over MapX and the second over MapY, e.g. a
                        // 2 by 3 map gives "0,0" to "1,2".
                        string key = y + "," + x;
                        GameObject TempGo = new GameObject();
                        GetTerrainBeingSingle().SetRoleLayerParent((x + y).ToString(), TempGo);
                        AddTerrain(key, new TerrainValue(null, true, null, TerrainType.Null, TempGo));
                    }
                }
                GetTerrainBeingSingle().AllRoleLayerSort();

                Dictionary<string, MapDatas> temp = new Dictionary<string, MapDatas>();
                temp = GetMapObstacleDic<MapDatas>(type, "Obstacle", 0, 0);
                // Obstacle keys not in the grid are skipped; matching cells are blocked, and only
                // Null cells are retyped so roles or crystals already placed keep their type.
                foreach (string key in temp.Keys)
                {
                    if (terrainValue.ContainsKey(key))
                    {
                        terrainValue[key].IsMove = false;
                        if (terrainValue[key].type == TerrainType.Null)
                        {
                            terrainValue[key].type = TerrainType.obstacle;
                        }
                    }
                }
                break;
            case MapType.MapPve:
                MapSheet map1 = MapSheet.Get(mapId);
                GetTerrainBeingSingle().AllRoleLayer(map1.MapX + map1.MapY);
                for (int y = 0; y < map1.MapX; y++)
                {
                    for (int x = 0; x < map1.MapY; x++)
                    {
                        string key = y + "," + x;
                        GameObject TempGo = new GameObject();
                        GetTerrainBeingSingle().SetRoleLayerParent((x + y).ToString(), TempGo);
                        AddTerrain(key, new TerrainValue(null, true, null, TerrainType.Null, TempGo));
                    }
                }
                GetTerrainBeingSingle().AllRoleLayerSort();
                break;
            // Map10V10 and Map25X4 create no cells, so the grid stays as it was before the call.
            case MapType.Map10V10:
                break;
            case MapType.Map25X4:
                break;
            case MapType.Map50V50:
                MapSheet map2 = MapSheet.Get(mapId);
                GetTerrainBeingSingle().AllRoleLayer(map2.MapX + map2.MapY);
                for (int y = 0; y < map2.MapX; y++)
                {
                    for (int x = 0; x < map2.MapY; x++)
                    {
                        string key = y + "," + x;
                        GameObject TempGo = new GameObject();
                        GetTerrainBeingSingle().SetRoleLayerParent((x + y).ToString(), TempGo);
                        AddTerrain(key, new TerrainValue(null, true, null, TerrainType.Null, TempGo));
                    }
                }
                GetTerrainBeingSingle().AllRoleLayerSort();

                Dictionary<string, MapDatas> temp1 = new Dictionary<string, MapDatas>();
                temp1 = GetMapObstacleDic<MapDatas>(type, "Obstacle", 0, 0);
                foreach (string key in temp1.Keys)
                {
                    if (terrainValue.ContainsKey(key))
                    {
                        terrainValue[key].IsMove = false;
                        if (terrainValue[key].type == TerrainType.Null)
                        {
                            terrainValue[key].type = TerrainType.obstacle;
                        }
                    }
                }

                csdA = GetMapObstacleDic<MapDatas>(type, "map3_csd_a", 0, 0);
                csdB = GetMapObstacleDic<MapDatas>(type, "map3_csd_b", 0, 0);
                break;
            case MapType.BeingSingle:
                PvpRoomcSheet roomc = PvpRoomcSheet.Get(int.Parse(mapId));
                // Square grid of MapSize by MapSize with 2 * MapSize diagonal layers; the MapSize
                // stored here is what SetTerrainPos clamps against.
                GetTerrainBeingSingle().MapSize = roomc.MapSize;
                GetTerrainBeingSingle().AllRoleLayer(roomc.MapSize * 2);
                for (int x = 0; x < roomc.MapSize; x++)
                {
                    for (int y = 0; y < roomc.MapSize; y++)
                    {
                        GameObject TempGo = new GameObject();
                        string key = x + "," + y;
                        GetTerrainBeingSingle().SetRoleLayerParent((x + y).ToString(), TempGo);
                        AddTerrain(key, new TerrainValue(null, true, null, TerrainType.Null, TempGo));
                    }
                }
                GetTerrainBeingSingle().AllRoleLayerSort();
                break;
            // Grid size comes from row 1 of the new-player sheet, Size[0] by Size[1]; this case
            // makes no AllRoleLayerSort call.
            case MapType.MapNewPlayer:
                NewPlayerSheet newPlayer = NewPlayerSheet.Get(1);
                GetTerrainBeingSingle().AllRoleLayer(newPlayer.Size[0] * 2);
                if (newPlayer != null)
                {
                    for (int x = 0; x < newPlayer.Size[0]; x++)
                    {
                        for (int y = 0; y < newPlayer.Size[1]; y++)
                        {
                            GameObject TempGo = new GameObject();
                            string key = x + "," + y;
                            GetTerrainBeingSingle().SetRoleLayerParent((x + y).ToString(), TempGo);
                            AddTerrain(key, new TerrainValue(null, true, null, TerrainType.Null, TempGo));
                        }
                    }
                }
                break;
        }

        if (action != null) action();
    }

    /// <summary>
    /// 加载角色的站位
    /// </summary>
    /// <param name="role"></param>
    public void LoadRoleTerrain(RoleBase role)
    {
        // Places a role on its terrainKey cell, replacing any earlier occupant, and for size-3
        // monsters also claims the eight surrounding cells.
        string key = role.terrainKey;
        terrainValue[key].IsMove = false;
        if (terrainValue[key].role != null)
        {
            // The displaced role is only flagged isReplace; removing it is left to its own code.
            terrainValue[key].role.isReplace = true;
        }
        terrainValue[key].role = role;
        terrainValue[key].type = TerrainType.Role;
        // Called with w and h of 0, so the role sorts on its anchor cell itself.
        SetTerrainPos(key, role.gameObject, TransType.Role);
        if (role.Ulx != 0)
        {
            MonsterSheet temp = MonsterSheet.Get(role.Ulx);
            // Size 3 means a 3 by 3 footprint: the anchor plus the eight keys at offsets of -1, 0
            // or +1 on each axis.
            if (temp.Size == 3)
            {
                string[] tempKeys = key.Split(new char[2] { ',', ',' });
                string _key1 = (int.Parse(tempKeys[0]) - 1) + "," + tempKeys[1];
                string _key2 = (int.Parse(tempKeys[0]) + 1) + "," + tempKeys[1];
                string _key3 = tempKeys[0] + "," + (int.Parse(tempKeys[1]) + 1);
                string _key4 = tempKeys[0] + "," + (int.Parse(tempKeys[1]) - 1);
                string _key5 = (int.Parse(tempKeys[0]) + 1) + "," + (int.Parse(tempKeys[1]) - 1);
                string _key6 = (int.Parse(tempKeys[0]) + 1) + "," + (int.Parse(tempKeys[1]) + 1);
                string _key7 = (int.Parse(tempKeys[0]) - 1) + "," + (int.Parse(tempKeys[1]) - 1);
                string _key8 = (int.Parse(tempKeys[0]) - 1) + "," + (int.Parse(tempKeys[1]) + 1);
                terrainValue[key].listTeam.Add(_key1);
                terrainValue[key].listTeam.Add(_key2);
                terrainValue[key].listTeam.Add(_key3);
                terrainValue[key].listTeam.Add(_key4);
                terrainValue[key].listTeam.Add(_key5);
                terrainValue[key].listTeam.Add(_key6);
                terrainValue[key].listTeam.Add(_key7);
                terrainValue[key].listTeam.Add(_key8);
                // Neighbours outside the grid are skipped by AddListTeam, so a monster at an edge
                // claims fewer cells.
                AddListTeam(terrainValue[key].listTeam, role);
            }
        }
    }

    /// <summary>
    /// Plays or pauses the cell's tween; does nothing if the key or sequence is missing.
    /// </summary>
    public void SetSequence(string key, bool isTrue)
    {
        if (terrainValue.ContainsKey(key) && terrainValue[key].seq != null)
        {
            if (isTrue)
            {
                terrainValue[key].seq.Play();
            }
            else
            {
                terrainValue[key].seq.Pause();
            }
        }
    }

    /// <summary>
    /// Marks each existing footprint cell as blocked, Role type, and occupied by the same role.
    /// </summary>
    void AddListTeam(List<string> list, RoleBase role)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (terrainValue.ContainsKey(list[i]))
            {
                terrainValue[list[i]].IsMove = false;
                terrainValue[list[i]].role = role;
                terrainValue[list[i]].type = TerrainType.Role;
            }
        }
    }

    /// <summary>
    /// 移除角色颗格子
    /// </summary>
    /// <param name="key"></param>
    public void RemoveRoleTerrain(string key)
    {
        // The anchor is made walkable and Null type but keeps its role reference; only the
        // footprint cells have role cleared.
        terrainValue[key].IsMove = true;
        terrainValue[key].type = TerrainType.Null;

        RemoveListTeam(terrainValue[key].listTeam);
    }

    /// <summary>
    /// Missing keys are skipped; the list itself is not emptied, so the same keys stay in listTeam.
    /// </summary>
    void RemoveListTeam(List<string> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (terrainValue.ContainsKey(list[i]))
            {
                terrainValue[list[i]].IsMove = true;
                terrainValue[list[i]].role = null;
                terrainValue[list[i]].type = TerrainType.Null;
            }
        }
    }

    /// <summary>
    /// First insert wins; a duplicate key is ignored silently, not replaced.
    /// </summary>
    public void AddTerrain(string key, TerrainValue terrain)
    {
        if (!terrainValue.ContainsKey(key))
        {
            terrainValue.Add(key, terrain);
        }
    }

    /// <summary>
    /// 添加水晶
    /// </summary>
    /// <param name="key"></param>
    /// <param name="role"></param>
    /// <param name="type"></param>
    public void AddTerrainCrystal(string key, RoleBase role, TerrainType type)
    {
        // An existing cell takes the given type, but a new cell is always created as a blocked
        // crystal with no sort object, whatever type is passed.
        if (terrainValue.ContainsKey(key))
        {
            terrainValue[key].role = role;
            terrainValue[key].type = type;
        }
        else
        {
            terrainValue.Add(key, new TerrainValue(role, false, null, TerrainType.crystal, (GameObject)null));
        }
    }

    /// <summary>
    /// Returns null for unknown keys, so callers must check before using the result.
    /// </summary>
    public TerrainValue GetTerrainValue(string key)
    {
        if (terrainValue.ContainsKey(key))
        {
            return terrainValue[key];
        }
        return null;
    }



    /// <summary>
    /// Only cells holding a role or an obstacle are passed on, which keeps the IsShowSkillChiose
    /// setter from touching a missing role.
    /// </summary>
    public void SetTerrainSkillChiose(string key, bool isTrue)
    {
        if (terrainValue.ContainsKey(key))
        {
            if (terrainValue[key].role != null || terrainValue[key].type == TerrainType.obstacle)
            {
                terrainValue[key].IsShowSkillChiose = isTrue;
            }
        }
    }

    /// <summary>
    /// Unload(true) also unloads assets loaded from each bundle, so objects made from them lose
    /// their data; the cache is then emptied.
    /// </summary>
    public void ClearObstacleMgr()
    {
        foreach (AssetBundle item in obstacleMgr.GetTemp().Values)
        {
            item.Unload(true);
        }
        obstacleMgr.Clear();
    }

    /// <summary>
    /// Resets cells, bundles and diagonal layers so the next LoadTerrain starts clean, since
    /// AddTerrain would otherwise keep the old cells.
    /// </summary>
    public void ClearAll()
    {
        terrainValue.Clear();
        ClearObstacleMgr();
        if (terrainBeingSingle != null)
        {
            terrainBeingSingle.Clear();
        }
    }
}
