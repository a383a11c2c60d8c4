/// <summary>
/// One item the user holds, from the server's Item: id is the item's own id, gid its sheet id
/// (GoodsItemSheet), type 1-9 bag items and above 9 collection entries, pos the equip slot.
/// </summary>
public class GoodsItemData
{
    public int id;
    public int gid;
    public int type;
    public int pos;
    public string intensify;
    public int num;

    public GoodsItemData(int id, int gid, int type, int pos, string intensify, int num)
    {
        this.id = id;
        this.gid = gid;
        this.type = type;
        this.pos = pos;
        this.intensify = intensify;
        this.num = num;
    }
}
