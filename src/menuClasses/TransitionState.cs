/*
 * Names the phases of a screen transition, on and off screen.
 */
namespace ArcaneBrawlers.menuClasses
{
    public enum TransitionState
    {
        In,
        Out,
        OnScreen,
        OffScreen
    }
}
