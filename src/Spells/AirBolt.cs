/*
 * Air-element spell that, when pressed, plays a sound cue and adds a knockback projectile to the
 * shared entity list. One constructor fixes the launch position, velocity and rotation. The other
 * leaves pos at its default of zero, so onPress launches from the owner's current position and
 * facing instead.
 */
using System;
using System.Collections.Generic;
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers.Spells
{
    public class AirBolt : Spell
    {
        AirBoltProjectile airBoltProjectile;
        Vector2 vel, pos;
        animatedSprite animation;
        float rotation;

        /// <summary>
        /// Fixed-origin form: the bolt starts at pos with this rotation, unless pos is exactly
        /// Vector2.Zero.
        /// </summary>
        public AirBolt(Mage o,animatedSprite animation, EntityManager e, Vector2 pos, Vector2 vel, float rotation)
        {
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Air);
            this.animation = animation;
            this.rotation = rotation;
            this.vel = vel;
            this.pos = pos;
        }

        /// <summary>
        /// Owner-following form: vel is set to (13, 13) and pos stays zero.
        /// </summary>
        public AirBolt(Mage o, animatedSprite animation, EntityManager e)
        {
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Air);
            this.animation = animation;
            entityManager = e;
            vel = new Vector2(13, 13);
        
        }

        public override void onPress()
        {
            soundFX.playCue("AirBase");
            // A zero pos selects the owner's position and rotation; any other pos is used with the
            // stored rotation.
            if (pos.Equals(Vector2.Zero))
                airBoltProjectile = new AirBoltProjectile(owner, owner.Position, vel, owner.Rotation, animation, 6500, elements, 7, EffectType.KnockBack, 0f, 500);
            else
                airBoltProjectile = new AirBoltProjectile(owner, pos, vel, rotation, animation, 6500, elements, 7, EffectType.KnockBack, 0f, 500);
            EntityManager.Entities.Add(airBoltProjectile);
        }
    }
}
