/*
 * Names three team choices: Red, Nuetral and Blue.
 */
namespace ArcaneBrawlers.menuClasses
{
    public enum teamChoice
    {
        Red,
        Nuetral,
        Blue
    }
}
