/*
 * A lightning storm entity that draws storm-cloud and lightning particles at the owner's crosshair
 * on each update. When exploded is called, it strikes the first other mage within 85 units of the
 * crosshair who is on another team or has team -1. The strike applies ten lightning effects and
 * counts one hit for the owner. Update never ends the entity; only exploded marks it not alive.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class LightningBoltEntity : Entity
    {

        int lifeTime;
        EntityManager e;
        Mage owner;
        public List<ElementType> elementList;

        public LightningBoltEntity(Mage o, Vector2 pos, EntityManager e) : base(EntityType.Object)
        {
            isAlive = true;
            Position = pos;
            this.e = e;
            owner = o;
            elementList = new List<ElementType>();
            elementList.Add(ElementType.Air);
            elementList.Add(ElementType.Air);
        }

        public void exploded()
        {
            Position = owner.CrossHairPos;
            // The break below stops the search at the first mage that qualifies, so at most one
            // mage is struck per explosion, in the order of the Mages list.
            foreach (Mage m in EntityManager.Mages)
            {
                if (m != owner)
                {
                    float dist = Vector2.Distance(Position, m.Position);
                    // A target with teamNum -1 can be hit even when the owner's teamNum is also
                    // -1.
                    if (dist < 85f && ( m.teamNum != owner.teamNum || m.teamNum == -1))
                    {
                        // Adds ten effects: the first passes 23 as its first argument and the
                        // other nine pass 0, and all ten use 4000 as the last argument.
                        for (int i = 0; i < 10; i++)
                        {
                            int curLightDot = 23;
                            if (i != 0)
                                curLightDot = 0;
                            m.addEffect(new Effect(curLightDot, EffectType.LightningDoT, 0, 4000), elementList, owner);
                        }
                        owner.spellHits++;
                        break;
                    }

                }
            }
            // The entity is marked not alive whether or not any mage was hit.
            isAlive = false;
        }

        public override void Update(GameTime gameTime, List<Entity> entities) 
        {
            for (int i = 0; i < 3; i++)
            {
                Game1.particleMan.addStormCloud(owner.CrossHairPos);
            }
            Game1.particleMan.addLightningDoT(owner.CrossHairPos, 10f);
        }

        public override void Draw(GameTime gameTime, Microsoft.Xna.Framework.Graphics.SpriteBatch sb)
        {
            base.Draw(gameTime, sb);
        }
    }
}
