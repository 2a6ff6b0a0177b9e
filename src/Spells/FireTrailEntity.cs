/*
 * Short-lived fire patch that burns the first enemy mage within 25 units, then lays the next patch
 * at the owner's position as it ages, so a chain of patches trails the moving mage. Each patch
 * spawns at most one successor. It adds that successor to both the shared list passed in and the
 * global entity list, and gives it the inverted maker flag. Calling finish() keeps a patch from
 * spawning. Once lifeTime drops below zero, the patch marks itself dead.
 */
using System;
using System.Collections.Generic;
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers.Spells
{
    public class FireTrailEntity : Entity
    {
        int lifeTime;
        EntityManager entityManager;
        Mage owner;
        /// <summary>
        /// madeNext limits each patch to one successor, done is set by finish(), and applied limits
        /// the burn to one mage; maker is only stored and passed on inverted.
        /// </summary>
        bool madeNext, done, applied, maker;
        public List<ElementType> elementList;
        List<FireTrailEntity> list;

        public FireTrailEntity(Mage o, int lifeTime, Vector2 pos, EntityManager e, List<FireTrailEntity> list, bool maker):base(EntityType.Object)
        {
            isAlive = true;
            Position = pos;
            this.lifeTime = lifeTime;
            this.list = list;
            this.entityManager = e;
            this.maker = maker;
            owner = o;
            elementList = new List<ElementType>();
            elementList.Add(ElementType.Fire);
            elementList.Add(ElementType.Fire);
            
        }

        public void finish()
        {
            done = true;
        }

        public override void Update(GameTime gameTime, List<Entity> entities)
        {

            

            foreach (Entity entity in EntityManager.Entities)
            {
                if(entity.Type == EntityType.Mage)
                {
                    float dist = Vector2.Distance(Position, entity.Position);
                    // The check is strict, so a mage exactly 25 units away is not burned.
                    if(dist < 25)
                    {
                        Mage temp = (Mage) entity;
                        // Burns the first mage other than the owner once, sparing the owner's
                        // team mates; a teamNum of -1 means no team.
                        if((temp != owner) && (!applied) && ((temp.teamNum!=owner.teamNum)||(temp.teamNum==-1)))
                        {
                            temp.addEffect(new Effect(3, EffectType.DoT, 3, 3000), elementList, owner);
                            applied = true;
                        }
                    }
                }
            }

            // For a patch made with 4000, as successors are, this fires once more than 32 ms have
            // been subtracted; with 16 ms frames, 4000 → 3984 → 3968 → 3952, so it fires on the
            // fourth Update.
            if(lifeTime < 3968 && !madeNext && !done)
            {
                FireTrailEntity next = new FireTrailEntity(owner, 4000, owner.Position, entityManager, list, !maker);
                list.Add(next);
                EntityManager.Entities.Add(next);
                madeNext = true;
            }


            // Particles are emitted only on updates where the remaining milliseconds are a
            // multiple of 5, which thins the trail depending on frame timing.
            if(lifeTime%5 == 0)
                Game1.particleMan.addFireTrail(Position);
            lifeTime -= gameTime.ElapsedGameTime.Milliseconds;
            if (lifeTime < 0)
                isAlive = false;


        }
    }
}
