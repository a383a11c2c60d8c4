using UnityEngine.UI;

/// <summary>
/// Image drawn as a ring (a circular mask); thickness is the ring's width.
/// </summary>
public class CircleImage : Image
{
    public int thickness;
}
