/*
 * Manages a fog-of-war overlay on the battle map through messages. The setup message loads a
 * config row by id, sizes the map fog mesh and instantiates a mask prefab whose first quad becomes
 * the template for a pool of fog quads. A move-range message queues a draw that places one quad
 * per range entry and then hands a terrain key update to the role's move logic, which sets IsQue
 * once the coroutine finishes. Update runs queued draws at most once every 0.1 seconds. Until
 * setup has arrived the pool is empty, so draws position nothing.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System;

public class BattleModen_BeingSingle : UIBase
{
    /// <summary>
    /// 网格滤镜
    /// </summary>
    UnityEngine.MeshFilter[] meshFilter;

    /// <summary>
    /// 图片
    /// </summary>
    UnityEngine.UI.Image[] image;

    /// <summary>
    /// 战争迷雾的遮罩
    /// </summary>
    UnityEngine.MeshRenderer mapMix;

    /// <summary>
    /// 配置表
    /// </summary>
    WarFogMixMapSheet configWarFog;
    GameObject warfogMask;

    /// <summary>
    /// Index 0 is the quad taken from the mask prefab and serves as the clone template; the list
    /// grows but is never shrunk while the view lives.
    /// </summary>
    List<Transform> warFogTransform = new List<Transform>();

    /// <summary>
    /// Used as the mask texture's y offset; each passage message applies the current value and then
    /// lowers it by configWarFog.offectNum / 10000, so the first message uses -0.19.
    /// </summary>
    float offectNum = -0.19f;
    // 战争迷雾类
    RoleAction warfogAction = new RoleAction();
    public int offsetX = 30;
    public float mix = 0.046f;
    public float max = 0.12f;
    public float textX = 52;
    public float textY = 5;

    /// <summary>
    /// Time of the last dequeued draw, used to throttle Update.
    /// </summary>
    float warFogTime;
    // 地图路数（方形单位宽）
    float addNumX;
    float addNumY;
    /// <summary>
    /// Map origin for fog quads in local units; warFogX, warFogY, addNumX and addNumY all hold
    /// config values divided by 1000.
    /// </summary>
    float warFogX;
    float warFogY;

    /// <summary>
    /// Parent under which cloned fog quads are placed.
    /// </summary>
    Transform maskParent;


    /// <summary>
    /// 事件监听
    /// </summary>
    /// <param name="msg"></param>
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
         // 战争迷雾位置偏量
            case (ushort)MsgIdEvtGame.MSG_HUB_MAIN_WARFOG_DRAWPASSAGE:
                MsgBaseObject info4 = (MsgBaseObject)msg;
                List<string> list2 = (List<string>)info4.data;
                mapMix.material.SetTextureOffset("_Mask", new Vector2(0f, offectNum));
                if (configWarFog != null)
                {
                    offectNum -= configWarFog.offectNum * 0.0001f;
                }
                
                break;
            // 范围业务处理方法
            case (ushort)MsgIdEvtGame.MSG_HUB_MAIN_WARFOG_MOVE_RANGE:
                MsgBaseObject info3 = (MsgBaseObject)msg;
                List<WarFagRange> list5 = (List<WarFagRange>)info3.data;
                // A move arriving while a draw is still queued replaces it: the stale draw is
                // dropped and this one is queued.
                if (warfogAction.Que.Count >= 1)
                {
                    warfogAction.Que.Clear();
                }
                warfogAction.AddRoleQueue(
                    delegate ()
                    {
                        DrawWarFog(list5);
                        // 迷雾绘制完成退出
                        BattleManager.Instance.roleBase.moveLogic.AddRoleQueue(
                            () =>
                            {
                                StartCoroutine(TerrainManager.Instance.GetTerrainBeingSingle().UpdateTeamKey(list5, () =>
                                 {
                                     // Marks the move logic's queue as ready again only after the
                                     // terrain update has finished.
                                     BattleManager.Instance.roleBase.moveLogic.IsQue = true;
                                 }));
                            });
                    });
                break;
            case (ushort)MsgIdEvtGame.MSG_HUB_MAIN_WARFOG:// 产生战争迷雾且数据写入结束

                MsgBaseObject info1 = (MsgBaseObject)msg;
                int id = (int)info1.data;
                configWarFog = WarFogMixMapSheet.Get(id.ToString());
                // Config stores these in thousandths, so a warFogX of 1500 becomes 1.5.
                warFogX = configWarFog.warFogX * 0.001f;
                warFogY = configWarFog.warFogY * 0.001f;
                addNumX = configWarFog.addNumX * 0.001f;
                addNumY = configWarFog.addNumY * 0.001f;
                // 地图战争迷雾调整
                mapMix.transform.localScale = new Vector3(configWarFog.width, configWarFog.height, 1);
                mapMix.transform.localPosition = new Vector3(configWarFog.posX, configWarFog.posY, 1000f);

                // 地图战争迷雾初始化
                warfogMask = GameObject.Instantiate(Resources.Load(UIWidth.WarfogMask.ToString()) as GameObject);
                warfogMask.transform.SetParent(transform);
                warfogMask.transform.localPosition = new Vector3(configWarFog.posX, configWarFog.posY, 9);
                warfogMask.transform.localScale = Vector3.one;
                maskParent = warfogMask.transform.Find("Fog of War Alpha Setup");

                warFogTransform.Add(warfogMask.transform.Find("Fog of War Alpha Setup/Fog of War Alpha Quad"));

                break;
        }

    }

    void Update()
    {

        if (warfogAction.Que.Count > 0 && Time.time - warFogTime > 0.1f)
        {
            warFogTime = Time.time;
            warfogAction.DeRoleQueue();
        }
    }

    
    public override void OnAwake()
    {
        gameObject.name = "BeingSingle_Res";
        mapMix = transform.Find("mapfog").GetComponent<MeshRenderer>();
        msgIds = new ushort[] { (ushort)MsgIdEvtGame.MSG_HUB_MAIN_WARFOG_MOVE_RANGE,
            (ushort)MsgIdEvtGame.MSG_HUB_MAIN_WARFOG_DRAWPASSAGE,(ushort)MsgIdEvtGame.MSG_HUB_MAIN_WARFOG
        };
        RegistSelf(this, msgIds);
    }

    void DrawWarFog(List<WarFagRange> list)
    {
        AddWarFogTransform(list);
        for (int i = 0; i < warFogTransform.Count; i++)
        {
            // Quads beyond the number of ranges are hidden rather than destroyed so the pool can
            // be reused by later draws.
            if (list.Count > i)
            {
                warFogTransform[i].gameObject.SetActive(true);
                warFogTransform[i].transform.localPosition = GetPos(list[i].key);
                // Scale grows linearly with range; range 2 gives x = 0.8 + 0.826 = 1.626 and y =
                // 0.6 + 0.606 = 1.206.
                warFogTransform[i].transform.localScale = new Vector3(0.8f + list[i].range * 0.413f, 0.6f + list[i].range * 0.303f, 1);
            }
            else
            {
                warFogTransform[i].gameObject.SetActive(false);
            }
        }
    }

    Vector3 GetPos(string key)
    {
        // The key must hold at least two comma-separated integers "i,j", otherwise indexing or
        // int.Parse throws.
        string[] strs = key.Split(',');
        int i = int.Parse(strs[0]);
        int j = int.Parse(strs[1]);
        // Grid cells map diagonally: with i=1, j=2, addNumX 0.1 and addNumY 0.05, x = warFogX +
        // 0.1 and y = warFogY - 0.15.
        float posX = warFogX - i * addNumX + j * addNumX;
        float posY = warFogY - i * addNumY - j * addNumY;
        return new Vector3(posX, posY, 9);
    }

    void AddWarFogTransform(List<WarFagRange> list)
    {
        // Without the template quad there is nothing to clone, so the pool stays empty.
        if(warFogTransform.Count == 0)
        {
            return;
        }
        if (warFogTransform.Count < list.Count)
        {
            int num = list.Count - warFogTransform.Count;
            for (int i = 0; i < num; i++)
            {
                GameObject obj;
                obj = GameObject.Instantiate(warFogTransform[0].gameObject);
                obj.transform.SetParent(maskParent);
                // This position is temporary; DrawWarFog overwrites it right after.
                obj.transform.localPosition = new Vector3(configWarFog.posX, configWarFog.posY, 9);
                obj.transform.localScale = Vector3.one;

                warFogTransform.Add(obj.transform);
            }
        }
    }

    void OnDestroy()
    {
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
        // Drops references to the mask, config row and pooled quads once messages are
        // unsubscribed.
        warfogMask = null;
        configWarFog = null;
        warFogTransform.Clear();
    }

}
