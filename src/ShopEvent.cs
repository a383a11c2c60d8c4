/// <summary>
/// Body type replies (Server161/162) for the role panel.
/// </summary>
public enum ShopEvent
{
    BodyInfo = (int)NotifyEvents.PlayerGetBodyTypeResult,
    UpDateBody = (int)NotifyEvents.PlayerChangeBodyTypeResult//(body)
}
