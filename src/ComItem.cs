//道具类型
public enum ComItem
{
    /// <summary>
    /// Members keep default numbering, so Gold is 0 and RebornPill is 4.
    /// </summary>
    Gold,
    Diamond,
    Energy,
    Fruit,
    RebornPill
}
