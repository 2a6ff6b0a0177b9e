/*
 * Names the three difficulty levels a single-player match can use.
 */
namespace ArcaneBrawlers.gameClasses
{
    public enum SinglePlayerDifficulty
    {
        Easy,
        Medium,
        Hard
    }
}
