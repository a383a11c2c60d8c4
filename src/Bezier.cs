using System.Collections;
using UnityEngine;

/// <summary>
/// Moves objects along a curve: a quadratic Bezier from start to end whose middle is raised by
/// height (negative: lowered).
/// </summary>
public static class Bezier
{
    /// <summary>
    /// Moves go from start to end in time seconds (world positions if isWorld, else local), then
    /// calls action. Runs on MsgCenter, which lives for the whole game; stops if go is destroyed.
    /// </summary>
    public static void SetSlerp(GameObject go, Vector3 start, Vector3 end, float height, float time, bool isWorld, Action action)
    {
        MsgCenter.Instance.StartCoroutine(Move(go, start, end, height, time, isWorld, action));
    }

    private static IEnumerator Move(GameObject go, Vector3 start, Vector3 end, float height, float time, bool isWorld, Action action)
    {
        Vector3 control = (start + end) / 2f + Vector3.up * height;
        float t = 0f;
        while (go != null)
        {
            t = time > 0f ? Mathf.Min(t + Time.deltaTime / time, 1f) : 1f;
            Vector3 pos = (1 - t) * (1 - t) * start + 2 * (1 - t) * t * control + t * t * end;
            if (isWorld) go.transform.position = pos; else go.transform.localPosition = pos;
            if (t >= 1f)
            {
                if (action != null) action();
                yield break;
            }
            yield return null;
        }
    }
}
