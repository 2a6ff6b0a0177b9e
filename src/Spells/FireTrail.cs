/*
 * A fire-fire spell that lays a trail of FireTrailEntity segments while it is held. onPress
 * creates the first segment at the caster's position, with 4000 as its life value, and adds it to
 * the shared entity list. It also starts a looping sound. onRelease stops the sound and calls
 * finish on the newest segment. The segment list lives in this spell and is handed to every
 * segment it creates.
 */
using System.Collections.Generic;
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers.Spells
{
    public class FireTrail : Spell
    {
        /// <summary>
        /// Segments in creation order, so Last() is always the most recent one.
        /// </summary>
        private List<FireTrailEntity> trailents;

        public FireTrail(Mage o, Texture2D t, EntityManager e)
        {
            trailents = new List<FireTrailEntity>();
            entityManager = e;
            owner = o;
            elements = new System.Collections.Generic.List<ElementType>();
            //cast stuff
            elements.Add(ElementType.Fire);
            elements.Add(ElementType.Fire);
            texture = t;
        }

        public override void onPress()
        {
            trailents.Add(new FireTrailEntity(owner, 4000, owner.Position, entityManager, trailents, true));
            // The segment just added is the last one; the segments it spawns register
            // themselves.
            EntityManager.Entities.Add(trailents.Last());

            soundFX.firetrailCuePlay();
        }

        public override void onRelease()
        {
            base.onRelease();
            
            soundFX.firetrailCueStop();
            // This relies on onPress having run first, because Last() throws on an empty list.
            // Only the newest segment is told to finish.
            trailents.Last().finish();
        }
    }
}
