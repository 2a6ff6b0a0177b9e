/*
 * Earth-and-fire spell cast in two steps. Pressing puts the owner into aiming mode. Releasing
 * plays a sound cue, ends aiming and adds an eruption entity at the owner's crosshair to the
 * shared entity list.
 */
using System.Collections.Generic;
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers.Spells
{
    public class Eruption : Spell
    {
        TextureLoader TextureLoader;
        public Eruption(Mage o, Texture2D t, EntityManager e, TextureLoader TextureLoader)
        {
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Earth);
            elements.Add(ElementType.Fire);
            texture = t;
            this.TextureLoader = TextureLoader;
        }

        public override void onPress()
        {
            owner.IsAiming = true;

        }

        public override void onRelease()
        {
            soundFX.playCue("volcano");
            owner.IsAiming = false;
            // The crosshair is read at release, so the target is wherever the owner is aiming when
            // the button is let go.
            EruptionEntity e = new EruptionEntity(owner, 4000, owner.CrossHairPos, entityManager, TextureLoader);
            EntityManager.Entities.Add(e);
        }
    }
}
