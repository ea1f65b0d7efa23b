/// <summary>
/// Marks a panel that UIManager puts on the "Modal" sorting layer when it is loaded.
/// </summary>
public interface ILayerModal
{
}
