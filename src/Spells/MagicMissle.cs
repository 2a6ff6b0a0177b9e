/*
 * A spell that, on each press, plays a sound and fires a new missile from the caster's position
 * and facing, adding it straight to the shared entity list.
 */
using System.Collections.Generic;
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace ArcaneBrawlers.Spells
{
        public class MagicMissle : Spell
        {
            private MagicMissleProjectile mmProjectile;

            public MagicMissle(Mage o, Texture2D t, EntityManager e)
            {
                owner = o;
                elements = new List<ElementType>();
                texture = t;
                entityManager = e;
            }

            public override void onPress()
            {
                soundFX.playCue("mageekmissle");

                // The field keeps only the most recent missile, and the element list passed in
                // stays empty because the constructor adds no elements.
                mmProjectile = new MagicMissleProjectile(owner, owner.Position, new Vector2(15f, 15f), owner.Rotation, texture, 6500, elements, 3.3f, EffectType.None, 0f, 500);
                
                EntityManager.Entities.Add(mmProjectile);
            }
        }
}
