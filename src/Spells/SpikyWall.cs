/*
 * A spell that lays wall segments. Each press spawns a SpikyWallEntity at the caster's position
 * and rotation and registers it globally, and each release finishes the newest one.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class SpikyWall : Spell
    {
        public List<SpikyWallEntity> trailents;
        public SpikyWall(Mage o, Texture2D t, EntityManager e)
        {
            trailents = new List<SpikyWallEntity>();
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Earth);
            elements.Add(ElementType.Earth);

            texture = t;
        }
        public override void onPress()
        {
            // Each wall receives the same trailents list that this spell appends to.
            trailents.Add(new SpikyWallEntity(owner, owner.Position, new Vector2(32, 32), owner.Rotation, texture, 1000, elements, entityManager, trailents));
            // The wall just added is the last one.
            EntityManager.Entities.Add(trailents.Last());
        }

        public override void onRelease()
        {
            base.onRelease();
            // Needs at least one earlier onPress, because Last throws on an empty list.
            trailents.Last().finish();
        }
    }
}
