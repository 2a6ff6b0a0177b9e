/*
 * An air-air spell. Pressing turns on aiming, places a LightningBoltEntity at the crosshair and
 * starts the cloud sound. Releasing stops that sound, plays the strike cue, turns aiming off and
 * detonates the entity.
 */
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class LightningBolt : Spell
    {

        /// <summary>
        /// Holds the entity created by the latest press; onRelease acts on it.
        /// </summary>
        private LightningBoltEntity ent;
        public LightningBolt(Mage o, EntityManager e)
        {
            entityManager = e;
            owner = o;
            elements = new System.Collections.Generic.List<ElementType>();
            //cast stuff
            elements.Add(ElementType.Air);
            elements.Add(ElementType.Air);
        }

        public override void onPress()
        {
            owner.IsAiming = true;

            ent = new LightningBoltEntity(owner,owner.CrossHairPos, entityManager);

            EntityManager.Entities.Add(ent);

            soundFX.lightningCloudPlay();
        }

        public override void onRelease()
        {

            soundFX.lightningCloudStop();
            soundFX.playCue("lightning_strike");
            owner.IsAiming = false;
            // ent is null until onPress has run once.
            ent.exploded();
        }
    }
}
