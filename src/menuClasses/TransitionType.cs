/*
 * Names the visual styles a screen transition can use.
 */
namespace ArcaneBrawlers.menuClasses
{
    public enum TransitionType
    {
        fade,
        shrink,
        wipe
    }
}
