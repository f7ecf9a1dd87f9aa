/*
 * Disable option whose default zero value is DoNotDisable; the other two are -1 and 1.
 */
namespace AnimationOrTween
{
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }
}
