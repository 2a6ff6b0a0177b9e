/*
 * A spell that, when pressed, stuns opposing mages near its caster and plays particles and a
 * sound. explode scans the shared entity list for targets, and onPress adds the visuals and sound
 * after it.
 */
using System;
using System.Collections.Generic;
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace ArcaneBrawlers.Spells
{
    public class IcyBlast : Spell
    {
        List<HealingBreezeEntity> list;

        public IcyBlast(Mage o, Texture2D t, EntityManager e)
        {
            entityManager = e;
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Water);
            elements.Add(ElementType.Air);
            texture = t;
            list = new List<HealingBreezeEntity>();
        }

        public void explode(EntityManager e)
        {
            foreach (Entity ent in EntityManager.Entities)
            {
                if (ent.Type == EntityType.Mage)
                {
                    Mage m = (Mage)ent;
                    float dist = Vector2.Distance(owner.Position, ent.Position);
                    // Within 150 pixels of the caster, a caster on team -1 hits every other mage,
                    // while a caster on any other team hits only mages on a different team.
                    if (dist < 150 && (owner.teamNum == -1 || owner.teamNum != m.teamNum) && m != owner)
                    {
                        m.addEffect(new Effect(7f, EffectType.Stun, 1100.0f, 1100), elements, owner);
                    }
                }
            }
        }

        public override void onPress()
        {
            explode(entityManager);
            Game1.particleMan.addIcyBlast(owner.Position);
            Game1.particleMan.addIcyBlast(owner.Position);
            Game1.particleMan.addIcyBlast(owner.Position);
            soundFX.playCue("Ice_blast");
        }

    }
}
