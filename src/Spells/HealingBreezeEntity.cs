/*
 * A water-air heal that works as a chain of short-lived entities. Each one applies an Effect of
 * `amount` to its owner and counts a heal as soon as it is constructed. When its remaining
 * lifetime is nearly spent, it creates one successor with 1000 ms of life and an amount of -3, but
 * only if the owner's Health is at most 97. So the effect repeats until health rises above 97 or
 * finish is called. Every successor is registered both in the shared list and in
 * EntityManager.Entities.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class HealingBreezeEntity : Entity
    {
        private int lifeTime;
        private EntityManager e;
        private Mage owner;
        private bool madeNext = false;
        private bool done = false;
        private bool applied = false;
        public List<ElementType> elementList;

        private List<HealingBreezeEntity> list;

        public HealingBreezeEntity(Mage o, int lifeTime, int amount, EntityManager e, List<HealingBreezeEntity> list) : base(EntityType.Object)
        {
            isAlive = true;
            this.lifeTime = lifeTime;
            this.list = list;
            this.e = e;
            owner = o;
            elementList = new List<ElementType>();
            elementList.Add(ElementType.Water);
            elementList.Add(ElementType.Air);
            // The owner is passed as both the target and the source of the effect.
            o.addEffect(new Effect(amount, EffectType.None, 0, 100), elementList, o);
            owner.heals++;
        }

        public void finish()
        {
            done = true;
        }

        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            // finish only takes effect here, on the next Update. With isAlive false, the spawn
            // branch below is skipped, so no successor follows a finished entity.
            if (done)
                isAlive = false;
            // The branch fires on the frame that will drop the lifetime below 20. For example,
            // with 30 ms left and a 16 ms frame, 30 - 16 = 14.
            if (lifeTime - gameTime.ElapsedGameTime.Milliseconds < 20 && isAlive)
            {
                HealingBreezeEntity newse = null;
                if(owner.Health <= 97)
                    newse = new HealingBreezeEntity(owner, 1000, -3, e, list);
                if (newse != null)
                {

                    list.Add(newse);
                    EntityManager.Entities.Add(newse);
                }
                // The entity ends here whether or not it spawned a successor, so each entity has
                // at most one successor.
                isAlive = false;
            }
            // Heal particles appear only on frames where the remaining lifetime is a multiple of
            // 3, which thins them out.
            if (lifeTime % 3 == 0)
                Game1.particleMan.addHeal(owner.Position);
            lifeTime -= gameTime.ElapsedGameTime.Milliseconds;
            if (lifeTime < 0)
                isAlive = false;
        }
    }
}
