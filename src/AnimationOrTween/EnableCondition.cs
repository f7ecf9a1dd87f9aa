/*
 * Two-state option whose default zero value is DoNothing, with EnableThenPlay at 1.
 */
namespace AnimationOrTween
{
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1
    }
}
