/*
 * Water-and-fire spell that does nothing on press. On release it drops an ice bomb entity at the
 * owner's current position into the shared entity list. Unlike Fog, it plays no sound cue.
 */
using System.Collections.Generic;
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers.Spells
{
    public class IceBomb : Spell
    {
        public IceBomb(Mage o, Texture2D t, EntityManager e)
        {
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Water);
            elements.Add(ElementType.Fire);
            texture = t;
        }

        public override void onRelease()
        {
            IceBombEntity bomb = new IceBombEntity(owner, 6000, owner.Position, entityManager);
            EntityManager.Entities.Add(bomb);
        }
    }
}
