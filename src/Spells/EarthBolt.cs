/*
 * An Earth spell that, on each press, plays a sound cue and adds one slowing earth projectile to
 * the entity list. The projectile is fired from the owner's current position and rotation, or from
 * a position and rotation fixed when the spell was built.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class EarthBolt : Spell
    {
        EarthBoltProjectile earthBoltProjectile;
        Vector2 vel;
        Vector2 pos;
        float rotation;
        public EarthBolt(Mage o, Texture2D t, EntityManager e, Vector2 pos, Vector2 vel, float rotation)
        {
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Earth);
            texture = t;
            this.rotation = rotation;
            this.vel = vel;
            this.pos = pos;
        }
        /// <summary>
        /// Leaves pos at its default of zero, so onPress always fires from the owner's live
        /// position and facing; the speed is fixed at 13 on both axes.
        /// </summary>
        public EarthBolt(Mage o, Texture2D t, EntityManager e)
        {
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Earth);
            texture = t;
            this.vel = new Vector2(13, 13);
        }

        public override void onPress()
        {
            soundFX.playCue("EarthFix");
            // A zero pos selects the owner's position and rotation, so a spell built with the
            // first constructor at exactly the origin also takes this branch.
            if (pos == Vector2.Zero)
                earthBoltProjectile = new EarthBoltProjectile(owner, owner.Position, vel, owner.Rotation, texture, 6500, elements, 6, EffectType.Slow, 75, 1000);
            else
            earthBoltProjectile = new EarthBoltProjectile(owner, pos, vel, rotation, texture, 6500, elements, 6, EffectType.Slow, 75, 1000);
            
            EntityManager.Entities.Add(earthBoltProjectile);
        }
    }
}
