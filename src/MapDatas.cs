/*
 * Plain data holders for map tiles and pooled scene components; SingleMapDatas takes its width and
 * height from the sprite name given to SetMapDates.
 */
using System;

public class MapDatas
{
	public string Id;                 //瓦片id
	public string parentname;         //关卡名称
	public int posY;                  //坐标Y
	public int posX;				  //坐标X
}


public class SingleMapDatas
{
	public int w;
	public int h;
	public string spriteName;
	public int isRoation;
	public int offsetX;//瓦片偏移
	public int offsetY;//瓦片偏移
	/// <summary>
	/// The text before the first '_' is split on 'X', so "3X2_a" gives w=3, h=2; a name without 'X'
	/// throws.
	/// </summary>
	public void SetMapDates(string name,int isRoation)
	{
		string[] strs=name.Split('_');
		string[] strss = strs[0].Split('X');
		w = int.Parse(strss[0]);
		h = int.Parse(strss[1]);
		spriteName = name;
		this.isRoation = isRoation;
	}
}

/// <summary>
/// 动态构建时，对象池key的组成
/// </summary>
public class ScenesCompentType
{
	public string key;
	public int w;
	public int h;
	public UnityEngine.GameObject go;
	public int isRoation;
}
