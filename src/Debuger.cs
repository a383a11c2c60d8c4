using UnityEngine;

/// <summary>
/// The project's log: writes to the engine log.
/// </summary>
public static class Debuger
{
    public static void Log(object msg)
    {
        Debug.Log(msg);
    }
}
