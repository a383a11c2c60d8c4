/// <summary>
/// Buff kinds; Stealth hides effects from other teams, Noatk blocks skill use.
/// </summary>
public enum RoleBuff {
    Stealth = 0
    , Noatk = 1
}
