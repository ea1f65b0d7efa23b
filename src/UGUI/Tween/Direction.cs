/*
 * Tween play directions; Reverse, Toggle and Forward are -1, 0 and 1, Stop is 2.
 */
namespace UGUI.Tween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
        Stop = 2,
    }
}
