/*
 * Air-and-fire spell that spawns a flame entity on press and finishes it on release. It keeps the
 * spawned entities in trailents so that release can reach the newest one.
 */
using System.Collections.Generic;
using System.Linq;
using ArcaneBrawlers.gameClasses;
using ArcaneBrawlers.menuClasses;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers.Spells
{
    public class Flamethrower : Spell
    {
        List<FlamethrowerEntity> trailents;

        public Flamethrower(Mage o, Texture2D t, EntityManager e)
        {
            trailents = new List<FlamethrowerEntity>();
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Air);
            elements.Add(ElementType.Fire);
            texture = t;
        }

        public override void onPress()
        {
            soundFX.flameThrowerCuePlay();
            // The same trailents list is handed to the new entity as well as kept here.
            trailents.Add(new FlamethrowerEntity(owner, 750, owner.Position, new Vector2(5, 5), owner.Rotation, entityManager, trailents));
            EntityManager.Entities.Add(trailents.Last());
        }

        public override void onRelease()
        {
            base.onRelease();
            soundFX.flameThrowerCueStop();
            // Expects a matching onPress first, because Last throws on an empty trailents list.
            trailents.Last().finish();
        }
    }
}
