/*
 * Describes one grid node: its key, grid number, team keys (the list always starts with the
 * constructor's team key), four direction flags, and attack-range and team flags.
 */
using System.Collections.Generic;
using UnityEngine;

//节点类
public class MoveNode  {
    public string key;
    public int gridNum;
    public List<string> teamKey = new List<string>();
    public bool isLeft;
    public bool isRight;
    public bool isUp;
    public bool isDown;

    public bool isAttackRange;

    public bool isTeam;
    public MoveNode(string t_Key, int t_GridNum, string t_TeamKey = "")
    {
        key = t_Key;
        gridNum = t_GridNum;
        teamKey.Add(t_TeamKey);
    }
}
