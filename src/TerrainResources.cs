/*
 * Manages map resource markers. ProcessEvent places an 80x80 "blue" icon on the resource's cell
 * and stores the Zy in BattleManager.zy by id. RoleDamageProcess takes an id, removes the icon and
 * forgets the entry. Both send message 2008 with the current role's cell when the resource lies
 * within that role's move range.
 */
using UnityEngine;
using protobuf;
using UnityEngine.UI;
using DG.Tweening;

public class TerrainResources : BattleTree
{
    public TerrainResources(string name)
        : base(name)
    {
    
    }
    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
       
        // data must be a Zy. If the sprite is missing, nothing is placed or stored and no message
        // is sent.
        Zy temp = (Zy)data;
        Sprite sprite = null;
        bool isRed = false;
        sprite = UIManager.Instance.ShowSprite("Panel_UINewBattleField", "blue", "Panel_UINewBattleField");
        if (sprite!=null)
        {
            GameObject go = new GameObject();
            go.name = temp.xy;
            go.AddComponent<Image>().sprite = sprite;
            go.GetComponent<Image>().raycastTarget = false;
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 80);
            TerrainManager.Instance.SetTerrainPos(temp.xy, go, TransType.Terrain);
            TerrainManager.Instance.SetTerrainResources(temp.xy, go, temp);
            //存临时数据
            BattleManager.Instance.zy.AddTemp(temp.id.ToString(), temp);
            //地图资源的位置，假如在当前行动力范围内，就显示红色
            int range = BattleManager.Instance.roleBase.GetGridRange(BattleManager.Instance.roleBase.terrainKey, temp.xy);
            // For example, a grid range of 3 with MoveRange 4 sends the message; a range of 5
            // would not.
            if (range <= BattleManager.Instance.roleBase.MoveRange)
            {
                isRed = true;
            }
        }
        if (isRed)
        {
            //红色路径显示
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(2008, BattleManager.Instance.roleBase.terrainKey));
        }
    }
    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
        // data must be a boxed int resource id. Unknown ids do nothing.
        int temp = (int)data;
        bool isRed = false;
       
        Zy rt = BattleManager.Instance.zy.GetT(temp.ToString());
        if (rt!=null)
        {
            //去掉资源图标
            TerrainManager.Instance.RemoveTerrainResources(rt.xy);
            int range = BattleManager.Instance.roleBase.GetGridRange(BattleManager.Instance.roleBase.terrainKey, rt.xy);
            if (range <= BattleManager.Instance.roleBase.MoveRange)
            {
                isRed = true;
            }
            BattleManager.Instance.zy.RemoveTemp(rt.id.ToString());

        }

        if (isRed)
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(2008, BattleManager.Instance.roleBase.terrainKey));
        }
    }
    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {
      
    }
    public override void Display(int depth)
    {
     
    }
}
