/*
 * A timed ice bomb left at a fixed point. Update counts its lifetime down and explodes it when
 * time runs out or, once armed after 1000 ms, when a non-owner mage comes within 150. explode
 * stuns enemy mages within 250, and the entity then lingers 500 ms for burst particles before
 * isAlive goes false.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class IceBombEntity : Entity
    {
        int lifeTime;
        EntityManager e;
        Mage owner;

        /// <summary>
        /// Guards both triggers in Update, so the blast and its hits happen only once.
        /// </summary>
        bool exploded;
        int lifeCount;

        public List<ElementType> elementList;

        public IceBombEntity(Mage o, int lifeTime, Vector2 pos, EntityManager e)
            : base(EntityType.Object)
        {
            isAlive = true;
            Position = pos;
            this.lifeTime = lifeTime;
            this.e = e;
            owner = o;

            elementList = new List<ElementType>();
            elementList.Add(ElementType.Water);
            elementList.Add(ElementType.Fire);
        }

        public void explode()
        {
            soundFX.playCue("IceBombNew");
            foreach (Entity m in EntityManager.Entities)
            {
                if (m.Type == EntityType.Mage)
                {
                    float dist = Vector2.Distance(Position, m.Position);

                    if (dist < 250)
                    {
                        Mage mTemp = (Mage)m;
                        // Skips the owner and teammates. A teamNum of -1 counts as having no team,
                        // so such a mage is hit even when the owner's teamNum is also -1.
                        if (mTemp != owner && (mTemp.teamNum != owner.teamNum || mTemp.teamNum == -1))
                        {
                            mTemp.addEffect(new Effect(9, EffectType.Stun, 0, 1500), elementList, owner);
                            owner.spellHits++;
                        }
                    }
                }
            }
            exploded = true;
            lifeTime = 500;
        }
        //enforce game rules
        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            // Checks the time left after this frame. With 20 ms left and a 16 ms frame it waits (4
            // ms would remain) and explodes on the next frame.
            if (lifeTime - gameTime.ElapsedGameTime.Milliseconds <= 0 && exploded == false)
            {
                explode();
            }
            else if (lifeTime - gameTime.ElapsedGameTime.Milliseconds >= 0 && exploded == false && lifeCount > 1000)
            {
                foreach (Mage m in EntityManager.Mages)
                {
                    float dist = Vector2.Distance(Position, m.Position);

                    // The first mage in range sets it off; others in range do not explode it again.
                    if (dist < 150 && m != owner && !exploded) explode();
                }
            }
            if (exploded == false)
            {
                // Particles spawn only when the remaining time is a multiple of 3. At 16 ms frames
                // from 500 that is 468, 420 and so on.
                if (lifeTime % 3 == 0) Game1.particleMan.addIceEffect(Position);
            }
            else
            {
                if (lifeTime % 3 == 0)
                {
                    Game1.particleMan.addIceBomb(Position);
                    Game1.particleMan.addIceBomb(Position);
                    Game1.particleMan.addIceBomb(Position);
                }
            }
            
            lifeTime -= gameTime.ElapsedGameTime.Milliseconds;
            lifeCount += gameTime.ElapsedGameTime.Milliseconds;
            if (lifeTime < 0)
                isAlive = false;
        }
    }
}
