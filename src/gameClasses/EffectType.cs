/*
 * Lists the kinds of status effect a spell can apply.
 */
namespace ArcaneBrawlers.gameClasses
{
    public enum EffectType
    {
        DoT,
        KnockBack,
        Stun,
        Slow,
        None,
        LightningDoT
    }
}
