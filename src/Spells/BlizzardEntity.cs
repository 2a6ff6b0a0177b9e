/*
 * A stationary area spell object that, while alive, stuns enemy mages within 200 units on some
 * frames and emits blizzard or snow particles at its position. Each Update scans the global
 * EntityManager.Entities list rather than the entities parameter. It then counts lifeTime down by
 * elapsed milliseconds and clears isAlive once lifeTime goes negative. The remaining lifeTime also
 * serves as the pacing clock: modulo checks on it decide which frames stun and which emit
 * particles.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class BlizzardEntity : Entity
    {
        /// <summary>
        /// Remaining duration in milliseconds; it is decremented each Update and also tested with
        /// modulo to pace stuns and particles.
        /// </summary>
        private int lifeTime;
        EntityManager e;
        Mage owner;
        /// <summary>
        /// Element pair passed with every stun effect; the constructor sets it to two Water
        /// entries.
        /// </summary>
        public List<ElementType> elementList;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="o">Mage who owns this object</param>
        /// <param name="lifeTime">Duration of this object</param>
        /// <param name="pos">Position of this object</param>
        /// <param name="e">EntityManager used to add new particles</param>
        public BlizzardEntity(Mage o, int lifeTime, Vector2 pos, EntityManager e)
            : base(EntityType.Object)
        {
            isAlive = true;
            Position = pos;
            this.lifeTime = lifeTime;
            this.e = e;
            owner = o;
            elementList = new List<ElementType>();
            elementList.Add(ElementType.Water);
            elementList.Add(ElementType.Water);
        }

        /// <summary>
        /// Updates this object.
        /// </summary>
        /// <param name="gameTime">A GameTime object</param>
        /// <param name="entities">All the entities in the world</param>
        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            foreach (Entity x in EntityManager.Entities)
            {
                if (x.Type == EntityType.Mage)
                {
                    float range = Vector2.Distance(Position, x.Position);
                    if (range < 200)
                    {
                        Mage xM = (Mage)x;
                        // A stun lands only on frames where the remaining lifeTime is a multiple
                        // of 27, and never on the owner. An owner teamNum of -1 means any other
                        // mage is hit; otherwise only mages on a different team are hit. Which
                        // frames land on a multiple of 27 depends on the elapsed milliseconds
                        // subtracted each frame.
                        if (lifeTime % 27 == 0 && xM != owner && (owner.teamNum == -1 || owner.teamNum != xM.teamNum))
                        {
                            xM.addEffect(new Effect(5f, EffectType.Stun, 0.0f, 256), elementList, owner);
                        }
                    }
                }
            }

            // Blizzard particles take precedence: a lifeTime such as 12, divisible by both 3 and
            // 4, emits blizzard only, and snow appears on values such as 8 that are multiples of 4
            // but not of 3.
            if (lifeTime % 3 == 0)
            {
                Game1.particleMan.addBlizzard(Position);
                Game1.particleMan.addBlizzard(Position);
                Game1.particleMan.addBlizzard(Position);
            }
            else if (lifeTime % 4 == 0)
            {
                Game1.particleMan.addSnow(Position);
                Game1.particleMan.addSnow(Position);
                Game1.particleMan.addSnow(Position);
            }


            // The decrement comes after the effects, so the starting lifeTime is the first value
            // tested. isAlive flips only when lifeTime is strictly below zero, so a value of
            // exactly 0 stays alive for one more frame.
            lifeTime -= gameTime.ElapsedGameTime.Milliseconds;
            if (lifeTime < 0)
            {
                isAlive = false;
            }
        }

    }
}
