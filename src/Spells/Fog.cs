/*
 * Fire-and-water spell that, when pressed, adds a fog entity at the owner's position to the shared
 * entity list and plays a sound cue; releasing does nothing.
 */
using System.Collections.Generic;
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers.Spells
{
    public class Fog : Spell
    {
        public Fog(Mage o, Texture2D t, EntityManager e)
        {
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Fire);
            elements.Add(ElementType.Water);
            texture = t;
        }

        public override void onPress()
        {
            // The fog stays at the spot where the owner stood when the button was pressed, not
            // where the owner moves later.
            FogEntity fog = new FogEntity(owner, 5000, owner.Position, entityManager);
            EntityManager.Entities.Add(fog);
            soundFX.playCue("fog");
        }

        public override void onRelease()
        {
        }
    }
}
