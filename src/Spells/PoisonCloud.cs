/*
 * An aimed spell: pressing the key puts the owner into aiming mode. Releasing it ends aiming,
 * places a 6000 ms poison cloud entity at the owner's crosshair position, adds the cloud to the
 * global entity list and plays its sound cue. The cloud lands wherever CrossHairPos is at the
 * moment of release.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class PoisonCloud : Spell
    {
        public PoisonCloud(Mage o, Texture2D t, EntityManager e)
        {
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Earth);
            elements.Add(ElementType.Air);
            texture = t;
        }

        public override void onPress()
        {
            owner.IsAiming = true;
        }

        public override void onRelease()
        {
            owner.IsAiming = false;
            PoisonCloudEntity tempC = new PoisonCloudEntity(owner, 6000, owner.CrossHairPos, entityManager); 
            EntityManager.Entities.Add(tempC);
            soundFX.playCue("poison_cloud");
        }
    }
}
