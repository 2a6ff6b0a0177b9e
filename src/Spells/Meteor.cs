using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    /// <summary>
    /// Air and Earth combination that aims while held and calls a meteor on release.
    /// </summary>
    public class Meteor : Spell
    {
        Texture2D t;
        /// <summary>
        /// The shadow texture goes to each meteor; t is also used as the spell icon.
        /// </summary>
        Texture2D sT;           // shadow texture, includes the correct alpha layer

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="o">Mage that this spell belongs to</param>
        /// <param name="t">The texture</param>
        /// <param name="e">An entityManager to add a Meteor Entity to</param>
        public Meteor(Mage o, Texture2D t, Texture2D sT, EntityManager e)
        {
            this.t = t;
            this.sT = sT;
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Air);
            elements.Add(ElementType.Earth);
            texture = t;
        }

        /// <summary>
        /// Called when key first pressed, begins the aiming process.
        /// </summary>
        public override void onPress()
        {
            owner.IsAiming = true;
        }
        /// <summary>
        /// Called when key released, ends the aiming process and fires meteor
        /// </summary>
        public override void onRelease()
        {
            owner.IsAiming = false;
            // Lands at the crosshair as it stands on release; the meteor lives 2000 milliseconds.
            MeteorEntity tempC = new MeteorEntity(owner, 2000, owner.CrossHairPos, entityManager, TextureLoader.MeteorFrames, sT);
            EntityManager.Entities.Add(tempC);
            soundFX.playCue("meteor_strike");
        }
    }
}
