/// <summary>
/// 筛选条件类型
/// </summary>
public enum CostType
{
    /// <summary>
    /// All is 0, while the cost filters start at 1.
    /// </summary>
    Cost0 = 1,
    Cost10 = 2,
    Cost100 = 3,
    Cost1000 = 4,
    All = 0,
}
