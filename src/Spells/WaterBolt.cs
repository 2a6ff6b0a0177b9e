/*
 * Casts a single water bolt that stuns: onPress builds a WaterBoltProjectile with 4 damage and a
 * 333 ms stun and adds it to the shared entity list. One constructor fixes the start point, speed
 * and angle. The other leaves the point unset, so each press launches from the owner's current
 * position and facing at speed (13,13).
 */
using System;
using System.Collections.Generic;
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace ArcaneBrawlers.Spells
{
    public class WaterBolt : Spell
    {
        WaterBoltProjectile waterBoltProjectile;

        Vector2 vel;
        Vector2 pos;
        float rotation;

        public WaterBolt(Mage o, Texture2D t, EntityManager e,
                         Vector2 pos, Vector2 vel, float rotation)
            : base()
        {
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Water);
            texture = t;
            this.rotation = rotation;
            this.vel = vel;
            this.pos = pos;
        }

        public WaterBolt(Mage o, Texture2D t, EntityManager e)
            : base()
        {
            entityManager = e;
            vel = new Vector2(13, 13);
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Water);
            texture = t;
        }

        public override void onPress()
        {
            // A zero pos selects the owner's position and rotation. This happens with the short
            // constructor, and also with the long one when it is given (0,0), in which case its
            // stored rotation is ignored.
            if (pos.Equals(Vector2.Zero))
                waterBoltProjectile =
                    new WaterBoltProjectile(owner, owner.Position, vel,
                                            owner.Rotation, texture,
                                            6500, elements, 4,
                                            EffectType.Stun, 0, 333);
            else
                waterBoltProjectile =
                    new WaterBoltProjectile(owner, pos, vel,
                                            rotation, texture,
                                            6500, elements, 4,
                                            EffectType.Stun, 0, 333);
            // Every press adds a new projectile; the field keeps only the latest one.
            EntityManager.Entities.Add(waterBoltProjectile);
        }
    }
}
