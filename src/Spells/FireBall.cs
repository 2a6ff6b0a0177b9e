/*
 * A spell that, on press, plays two sound cues and launches a Fire/Earth projectile from the
 * owner's position along the owner's rotation, adding it to the global entity list. On release it
 * tells that same projectile to explode, so onRelease relies on onPress having set
 * fireBallProjectile first.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class FireBall : Spell
    {

        public FireBallProjectile fireBallProjectile;

        public FireBall(Mage o, Texture2D t, EntityManager e)
        {
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Fire);
            elements.Add(ElementType.Earth);
            texture = t;
        }

        public override void onPress()
        {
            soundFX.playCue("firebolt");
            soundFX.playCue("EarthFix");
            fireBallProjectile = new FireBallProjectile(owner, owner.Position, new Vector2(10, 10), owner.Rotation, texture, 4000, elements, 7, EffectType.DoT, 11, 4000, entityManager);
            EntityManager.Entities.Add(fireBallProjectile);
        }

        public override void onRelease()
        {
            // Each press overwrites the field, so this explodes the most recently launched
            // projectile.
            fireBallProjectile.explode(entityManager);
            base.onRelease();
        }
    }
}
