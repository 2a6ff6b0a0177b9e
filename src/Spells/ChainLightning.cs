using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    /// <summary>
    /// spell that charges up then strikes lightning bolts at nearby players
    /// </summary>
    public class ChainLightning : Spell
    {
        private ChainLightningEntity clE;
        private animatedSprite animation;

        /// <summary>
        /// Creates a new Chain lightning given an owner, texture, and entityManager.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="t"></param>
        /// <param name="e"></param>
        /// <param name="TextureLoader"></param>
        public ChainLightning(Mage o, Texture2D t, EntityManager e, TextureLoader TextureLoader)
        {
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Air);
            elements.Add(ElementType.Water);
            texture = t;
            animation = new animatedSprite(TextureLoader.LightningFrames, 5, "no u");
        }
        
        /// <summary>
        /// Called when key first pressed, starts the chain lightning.
        /// </summary>
        public override void onPress()
        {
            // A new entity is made on each press and kept in clE so the matching release can end
            // it.
            clE = new ChainLightningEntity(owner, entityManager, animation);
            soundFX.ChainLightningCuePlay();
            EntityManager.Entities.Add(clE);
        }

        public override void onRelease()
        {
            // The looping sound is stopped before the entity is removed so it never outlives the
            // bolt.
            soundFX.ChainLightningCueStop();
            base.onRelease();
            // Relies on onPress having run first; clE is only assigned there.
            clE.die();
        }
    }
}
