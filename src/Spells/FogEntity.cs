/*
 * A fog entity that follows its owning mage, emitting fog particles at the mage's position on each
 * update until its lifetime in milliseconds runs out, then marks itself not alive.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class FogEntity : Entity
    {

        int lifeTime;
        EntityManager e;
        Mage owner;
        public List<ElementType> elementList;

        public FogEntity(Mage o, int lifeTime, Vector2 pos, EntityManager e) : base(EntityType.Object)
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

        public override void Update(GameTime gameTime, List<Entity> entities) 
        {
            // The position is copied from the owner every update, so the pos given to the
            // constructor only holds until the first update.
            Position = owner.Position;
            Game1.particleMan.addFog(Position);
            // For example, a lifetime of 3000 at 16 ms per frame goes negative on the 188th
            // update; because the test is < 0, a lifetime of exactly 0 survives one more update.
            lifeTime -= gameTime.ElapsedGameTime.Milliseconds;
            if (lifeTime < 0)
                isAlive = false; 
        }
    }
}
