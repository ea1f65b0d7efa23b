/// <summary>
/// Marks a panel whose tweens UIManager starts (AbstractPanel.StartTween) each time it is shown.
/// </summary>
public interface IPanelTween
{
}
