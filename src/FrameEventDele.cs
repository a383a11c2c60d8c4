/// <summary>
/// Frame event callback; the data argument defaults to null when a caller leaves it out.
/// </summary>
public delegate void FrameEventDele(object data = null);
