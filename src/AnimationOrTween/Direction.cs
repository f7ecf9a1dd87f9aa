/*
 * Direction choice stored as -1, 0 or 1; Toggle is the default zero value.
 */
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    }
}
