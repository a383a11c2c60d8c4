/// <summary>
/// Game manager messages start at the GameManager base, which is 0.
/// </summary>
public enum GameEventMsg 
{
    GameLoginUpdate = (int)ManagerId.GameManager,
}
