/// <summary>
/// Kind of a tutorial step: one the player only reads, or one that waits for the player to tap the
/// shown icon.
/// </summary>
public enum GuidEnum
{
    None,
    Click,
}
