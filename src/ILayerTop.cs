/// <summary>
/// Marks a panel that UIManager puts on the "Top" sorting layer when it is loaded.
/// </summary>
public interface ILayerTop
{
}
