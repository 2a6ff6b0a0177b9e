/*
 * Fire spell that, when pressed, plays a sound cue and adds a damage-over-time projectile to the
 * shared entity list. It follows the same pattern as AirBolt. One constructor pins the launch
 * position, velocity and rotation. The other sets velocity to (13, 13) and leaves pos at zero, so
 * the bolt starts from the owner.
 */
using System;
using System.Collections.Generic;
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers.Spells
{
    public class FireBolt : Spell
    {
        FireBoltProjectile fireBoltProjectile;
        Vector2 vel, pos; 
        float rotation;

        public FireBolt(Mage o, Texture2D t, EntityManager e, Vector2 pos, Vector2 vel, float rotation)
        {
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Fire);
            texture = t;
            this.rotation = rotation;
            this.vel = vel;
            this.pos = pos;
        }

        public FireBolt(Mage o, Texture2D t, EntityManager e)
        {
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Fire);
            texture = t;
            vel = new Vector2(13, 13);
        }

        public override void onPress()
        {

            soundFX.playCue("firebolt");
            // Vector2.Zero serves as the no-fixed-origin marker, so a pinned launch at exactly (0,
            // 0) also falls back to the owner's position and rotation.
            if (pos.Equals(Vector2.Zero))
                fireBoltProjectile = new FireBoltProjectile(owner, owner.Position, vel, owner.Rotation, texture, 6500, elements, 0, EffectType.DoT, 11f, 5000);
            else
                fireBoltProjectile = new FireBoltProjectile(owner, pos, vel, rotation, texture, 6500, elements, 0, EffectType.DoT, 11f, 5000);
            EntityManager.Entities.Add(fireBoltProjectile);
        }
    }
}
