public enum MsgIdEvtGame
{
    MSG_SKY_ALLICON_LOADING = 2287,//(float progress), as the view sends 2287
    /// <summary>
    /// 2280 equals WCommand.sBattleStart, and both mark everything loaded.
    /// </summary>
    MSG_HUB_MAIN_UI_LOADED = 2280,//all loaded (Server240)
    MSG_HUB_MAIN_CONTORL_REGIEST = 2016,
    MSG_HUB_MAIN_UI_ADAPTATION = 2060,
    MSG_HUB_MAIN_WARFOG_DRAWPASSAGE = 2634,//sent and heard by BattleModen_BeingSingle
    MSG_HUB_MAIN_WARFOG_MOVE_RANGE = 2635,//no sender
    MSG_HUB_MAIN_WARFOG = 2636//no sender
}
