/*
 * Defines a spell made of two Water elements that the mage aims before casting. Pressing it turns
 * on aiming. Releasing it turns aiming off, spawns a BlizzardEntity at the crosshair and plays the
 * Blizzard cue.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class Blizzard : Spell
    {
        public Blizzard(Mage o, Texture2D t, EntityManager e)
        {
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Water);
            elements.Add(ElementType.Water);
            texture = t;
        }

        public override void onPress()
        {
            owner.IsAiming = true;
        }

        public override void onRelease()
        {
            owner.IsAiming = false;

            // The crosshair position is read at release, so the entity appears where the mage was
            // aiming when the button came up.
            BlizzardEntity b = new BlizzardEntity(owner, 6000, owner.CrossHairPos, entityManager);
            EntityManager.Entities.Add(b);
            soundFX.playCue("Blizzard");
        }
    }
}
