/// <summary>
/// 网络聊天分区 
/// </summary>
public enum ChatType
{
    Current = 1,
    Team = 2,
    Personal = 3
}
