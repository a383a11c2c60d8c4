/*
 * Builds the 50V50 map view: cached resource templates, crystals and a layered fog drawn as
 * meshes. OnAwake finds eleven hidden templates, the ResClone parent and the fog's mesh filters
 * and images, then registers for fog range messages. Each range message rebuilds every fog layer's
 * mesh from the list, with one eight-sided fan per entry. Layers later in the array are smaller
 * and drawn more transparent. LoadCrystal and LoadResouce are coroutines: one spawns crystal
 * widgets and binds their map cells, the other clones templates at positions read from a JSON
 * sheet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class BattleMode50V50 : UIBase
{
    /// <summary>
    /// Eleven templates found as "Res/Image (i)" and indexed by a sheet entry's ID; they are hidden
    /// so only their clones show.
    /// </summary>
    private Image[] image_Res;

    /// <summary>
    /// Kept so OnDestroy can unload it along with the assets loaded from it.
    /// </summary>
    public AssetBundle resTextAsset;
    private Transform resClone;

    public int offsetX = 30;
    /// <summary>
    /// mix and max bound the alpha of the fog layers. Layer i gets Lerp(mix, max, 1 - (i+1)*0.1):
    /// layer 0 gets 0.212, and layer 9 or later gets 0.05, because Lerp clamps t.
    /// </summary>
    public float mix = 0.05f;
    public float max = 0.23f;
    /// <summary>
    /// meshFilter[i] and image[i] are paired by index, so image needs at least as many entries as
    /// meshFilter.
    /// </summary>
    private MeshFilter[] meshFilter;
    private Image[] image;
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            //迷雾更新
            case WCommand.sRange:
                MsgBaseObject temp = (MsgBaseObject)msg;
                List<WarFagRange> list = (List<WarFagRange>)temp.data;
                DrawWarFog(list);
                break;
        }
    }

    public override void OnAwake()
    {
        image_Res = new Image[11];
        for (int i = 0; i < image_Res.Length; i++)
        {
            image_Res[i] = transform.Find("Res/Image (" + i + ")").GetComponent<Image>();
            image_Res[i].gameObject.SetActive(false);
        }
        resClone = transform.Find("ResClone");
        meshFilter = transform.Find("WarFog").GetComponentsInChildren<MeshFilter>();
        image = transform.Find("WarFog").GetComponentsInChildren<Image>();
        msgIds = new ushort[] { WCommand.sRange };
        RegistSelf(this, msgIds);
    }

    /// <summary>
    /// 迷雾更新
    /// </summary>
    /// <param name="list"></param>
    public void DrawWarFog(List<WarFagRange> list)
    {
        // Each fan has a centre plus 8 rim vertices, giving 9 vertices and 8 triangles (24
        // indices) per list entry.
        int NumSides = 8;
        int numVertices = NumSides + 1;
        for (int i = 0; i < meshFilter.Length; i++)
        {
            Vector2 tempSize = meshFilter[i].transform.GetComponent<RectTransform>().sizeDelta;
            image[i].color = new Color(1, 1, 1, Mathf.Lerp(mix, max, 1 - (i + 1) * 0.1f));
            Mesh RadarMesh = null;
            if (meshFilter[i].mesh != null)
            {
                RadarMesh = meshFilter[i].mesh;
            }
            else
            {
                RadarMesh = new Mesh();
            }
            // Cleared first so the old triangle indices never refer past a new, possibly shorter,
            // vertex array.
            RadarMesh.Clear();
            Vector3[] vertices = new Vector3[numVertices * list.Count];

            // The parent's position, truncated to int, shifts the centre so the fog follows the
            // moving map.
            int huai_x = (int)transform.parent.localPosition.x;
            int huai_y = (int)transform.parent.localPosition.y;


            int[] triangles = new int[NumSides * 3 * list.Count];
            //居中偏移量
            float ClentX = huai_x + 0 + 960 + tempSize.x / 2;
            float ClentY = huai_y + -1400 - tempSize.y / 2;
            for (int j = 0; j < list.Count; j++)
            {
                Vector2 temp = (Vector2)TerrainManager.Instance.GetTerrainPos(list[j].key);
                int range = list[j].range;
                // Radii grow with range and shrink by 20 per layer. Example: range 2 on layer 0
                // gives 565 by 394. The radius halves them with integer division, so x becomes
                // 282.
                int num_x = range * 53 * 2 + 53 + 300 - i * 20;
                int num_y = range * 37 * 2 + 37 + 209 - i * 20;
                //世界坐标转UI坐标
                vertices[0 + j * numVertices] = new Vector3((temp.x) - (ClentX), temp.y - (ClentY));
                //中心偏移
                float angle = 360f;
                // Starts at 360° and steps back 45° (360/8) per rim vertex, so the rim runs 360,
                // 315, down to 45.
                float angleRad = angle * Mathf.Deg2Rad;
                float angleIntervalRad = angleRad;
                //小3角，依据小三角形的不同用偏移架顶点绘制出小三角形的形状来
                for (int v = 1; v < numVertices; v++)
                {
                    float cos = Mathf.Cos(angleRad);
                    float sin = Mathf.Sin(angleRad);
                    vertices[j * numVertices + v] = new Vector3(vertices[j * numVertices + 0].x + (num_x / 2) * cos, vertices[j * numVertices + 0].y + (num_y / 2) * sin, 0);

                    angleRad -= angleIntervalRad / NumSides;
                }
                //小3角， 定义ui三角形的绘制方式
                for (int i2 = 0, v = 1; i2 <= NumSides * 3 - 1; i2 = i2 + 3, v++)
                {
                    triangles[i2 + j * NumSides * 3] = j * numVertices;
                    triangles[i2 + j * NumSides * 3 + 1] = v + j * numVertices;
                    triangles[i2 + j * NumSides * 3 + 2] = v + 1 + j * numVertices;
                }
                triangles[(j + 1) * NumSides * 3 - 3] = j * numVertices;
                triangles[(j + 1) * NumSides * 3 - 2] = j * numVertices + numVertices - 1;
                triangles[(j + 1) * NumSides * 3 - 1] = j * numVertices + 1;
            }
            // Vertices are set before triangles so every index is in range when triangles are
            // assigned.
            RadarMesh.vertices = vertices;
            RadarMesh.triangles = triangles;
            meshFilter[i].mesh = RadarMesh;
        }
    }

    /// <summary>
    /// 加载水晶
    /// </summary>
    /// <param name="sj"></param>
    /// <returns></returns>
    public IEnumerator LoadCrystal(List<protobuf.Sj> sj, Action action = null)
    {
        // Yields once before spawning, which defers the work to a later frame.
        yield return 0;
        for (int i = 0; i < sj.Count; i++)
        {
            GameObject crystal = UIManager.Instance.ShowWidth(UIWidth._50V50_Crystal);
            RoleBase role = crystal.AddComponent<RoleBase>();
            role.cryInfo = new CrystalInfo(sj[i]);
            TerrainManager.Instance.SetTerrainPos(crystal, TransType.Crystal);
            crystal.transform.localScale = new Vector3(2f, 2f, 1f);
            CrystalHpView cry = crystal.AddComponent<CrystalHpView>();

            // The first three entries, in list order, get fixed positions and their own obstacle
            // group. Any later entry keeps the position SetTerrainPos gave it.
            if (i == 0)
            {
                crystal.transform.localPosition = new Vector3(1, -657, 0);
                Dictionary<string, MapDatas> crystalTemp = TerrainManager.Instance.GetMapObstacleDic<MapDatas>(MapType.Map50V50, "map3_sj_5");
                string[] key = crystalTemp.Keys.ToArray<string>();
                for (int j = 0; j < key.Length; j++)
                {
                    // Each cell of the crystal's obstacle group is bound to this crystal's role as
                    // crystal terrain.
                    TerrainManager.Instance.AddTerrainCrystal(key[j], role, TerrainType.crystal);
                }
                Debuger.Log("水晶格子数：" + crystalTemp.Count);
            }
            if (i == 1)
            {
                crystal.transform.localPosition = new Vector3(-3, -2889, 0);

                Dictionary<string, MapDatas> crystalTemp = TerrainManager.Instance.GetMapObstacleDic<MapDatas>(MapType.Map50V50, "map3_sj_6");
                string[] key = crystalTemp.Keys.ToArray<string>();
                for (int j = 0; j < key.Length; j++)
                {
                    TerrainManager.Instance.AddTerrainCrystal(key[j], role, TerrainType.crystal);
                }
            }
            if (i == 2)
            {
                crystal.transform.localPosition = new Vector3(-8, -5095f, 0);
                Dictionary<string, MapDatas> crystalTemp = TerrainManager.Instance.GetMapObstacleDic<MapDatas>(MapType.Map50V50, "map3_sj_7");
                string[] key = crystalTemp.Keys.ToArray<string>();
                for (int j = 0; j < key.Length; j++)
                {
                    TerrainManager.Instance.AddTerrainCrystal(key[j], role, TerrainType.crystal);
                }
            }

            // Init runs after the position is set, since its animation callback copies this
            // widget's local position.
            cry.Init(role.cryInfo);
            BattleManager.Instance.crystal.AddTemp(sj[i].id.ToString(), role);
        }
        // Runs once, after every crystal is registered.
        if (action != null)
        {
            action();
        }



    }

    public IEnumerator LoadResouce(string bundleName)
    {
        yield return 0;
        // Prefab mode reads Json/Map/<map>/<bundleName> from Resources; otherwise the sheet is an
        // asset with the same name inside the terrain bundle.
        if (GameManager.Instance.LoadType == LoadResounceType.Prefab)
        {
            TextAsset fileContent = Resources.Load<TextAsset>("Json/Map/" + MapType.Map50V50 + "/" + bundleName);
            // Sheet keys are ignored. Each entry's ID picks a template, and its parallel posX/posY
            // arrays give one clone per index.
            Dictionary<string, _50V50_ResSheet> temp = JsonMapper.ToObject<Dictionary<string, _50V50_ResSheet>>(fileContent.text);
            foreach (_50V50_ResSheet res in temp.Values)
            {
                for (int i = 0; i < res.posX.Length; i++)
                {
                    // An ID outside 0 to 10 throws, and posY must be at least as long as posX.
                    GameObject go = Instantiate(image_Res[int.Parse(res.ID)].gameObject);
                    go.SetActive(true);
                    go.transform.SetParent(resClone);
                    go.transform.localPosition = new Vector3(int.Parse(res.posX[i]), -int.Parse(res.posY[i]), 0);
                    // Scale is reset because SetParent keeps world scale by default. Y is negated,
                    // so larger sheet values place clones lower.
                    go.transform.localScale = Vector3.one;
                }
            }
        }
        else
        {
            resTextAsset = AssetBundleManager.Instance.LoadTerrainObject(MapType.Map50V50, bundleName);
            // A null bundle leaves the map with no clones and raises no error.
            if (resTextAsset != null)
            {
                TextAsset fileContent = resTextAsset.LoadAsset<TextAsset>(bundleName);
                Dictionary<string, _50V50_ResSheet> temp = JsonMapper.ToObject<Dictionary<string, _50V50_ResSheet>>(fileContent.text);
                foreach (_50V50_ResSheet res in temp.Values)
                {
                    for (int i = 0; i < res.posX.Length; i++)
                    {
                        GameObject go = Instantiate(image_Res[int.Parse(res.ID)].gameObject);
                        go.SetActive(true);
                        go.transform.SetParent(resClone);
                        go.transform.localPosition = new Vector3(int.Parse(res.posX[i]), -int.Parse(res.posY[i]), 0);
                        go.transform.localScale = Vector3.one;
                    }
                }
            }
        }





    }
    private void OnDestroy()
    {
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
        if (resTextAsset != null)
        {
            // Unload(true) also destroys the objects loaded from the bundle.
            resTextAsset.Unload(true);
        }
    }
}
