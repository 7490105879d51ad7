/*
 * Three enable choices, implicitly numbered 0, 1 and 2 in declared order.
 */
namespace AnimationOrTween
{
    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay,
        IgnoreDisabledState
    }
}
