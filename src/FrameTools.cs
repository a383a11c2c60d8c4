/*
 * Holds one shared integer constant, MsgSpan, set to 2000.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameTools
{
    public const int MsgSpan = 2000;

}
