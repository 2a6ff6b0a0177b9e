/*
 * Lists the four magic elements, plus None for no element.
 */
namespace ArcaneBrawlers.gameClasses
{
    public enum ElementType
    {
        Earth,
        Fire,
        Water,
        Air,
        None
    }
}
