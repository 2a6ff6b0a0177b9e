/*
 * A spell that, on press, plays a heal cue, applies a DoT effect with a negative amount of -6 to
 * its own owner, and increments the owner's heals counter. It spawns nothing, so it takes no
 * EntityManager.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class HealSelf : Spell
    {
        public HealSelf(Mage o, Texture2D t)
        {
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Earth);
            elements.Add(ElementType.Water);
            texture = t;
        }

        public override void onPress()
        {
            soundFX.playCue("HealLong");
            owner.addEffect(new Effect(0, EffectType.DoT, -6, 2000), elements, owner);
            owner.heals++;
        }
    }
}
