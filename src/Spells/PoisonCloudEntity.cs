/*
 * A stationary cloud that, while its timer runs, checks every mage near it, gives qualifying mages
 * a damage-over-time effect on some updates, and emits particles. The first such hit adds one to
 * the owner's spellHits. The cloud dies once its remaining time drops below zero.
 */
using System;
using System.Collections.Generic;
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers.Spells
{
    public class PoisonCloudEntity : Entity
    {
        private int lifeTime;
        private EntityManager e;
        private Mage owner;
        public List<ElementType> elementList;
        private bool hit = false;

        public PoisonCloudEntity(Mage o, int lifeTime, Vector2 pos, EntityManager e) 
            : base(EntityType.Object)
        {
            isAlive = true;
            Position = pos;
            this.lifeTime = lifeTime;
            this.e = e;

            owner = o;

            elementList = new List<ElementType>();
            elementList.Add(ElementType.Earth);
            elementList.Add(ElementType.Air);
        }

        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            foreach (Entity ent in EntityManager.Entities)
            {
                if (ent.Type == EntityType.Mage)
                {
                    float dist = Vector2.Distance(Position, ent.Position);
                    // The reach is 256 pixels, written as 16*16.
                    if (dist < 16*16)
                    {
                        Mage m = (Mage)ent;
                        // Effects land only on updates where the remaining time is a multiple of
                        // 37 ms; with a steady 16 ms step that happens once every 37 updates,
                        // since 16 and 37 share no factor. Other than the owner, mages on team -1
                        // are always valid targets, and others only when their team differs from
                        // the owner's.
                        if (lifeTime % 37 == 0 && m != owner && (m.teamNum != owner.teamNum || m.teamNum == -1))
                        {
                            m.addEffect(new Effect(0f, EffectType.DoT, 14f, 5000), elementList, owner);

                            if (!hit)
                            {
                                owner.spellHits++;
                                hit = true;
                            }
                        }
                    }
                }
            }

            if (lifeTime % 3 == 0)
            {
                Game1.particleMan.addPoisonCloud(Position);
                Game1.particleMan.addPoisonCloud(Position);
                Game1.particleMan.addPoisonCloud(Position);
            }          

            lifeTime -= gameTime.ElapsedGameTime.Milliseconds;

            if (lifeTime < 0)
            {
                isAlive = false;
            }
        }
    }
}
