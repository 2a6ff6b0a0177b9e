/*
 * An AI behavior that keeps a bot walking while turning it a little at random each update. It
 * calls kill as soon as the bot is attacked, has enough mana or is low on health.
 */
using ArcaneBrawlers.Spells;
using Microsoft.Xna.Framework;
using System;

namespace ArcaneBrawlers.gameClasses.AiBehaviors
{
    class Wander:Behavior
    {
        private Random random = new Random();

        public Wander(MageBot bot) : base(bot)
        {
            Console.WriteLine("Wandering");
        }
        

        public override void update(GameTime gameTime)
        {
            if (attacked() || sufficientMana() || lowHealth())
                kill();

            float RotateBy = 0.3f;

            // NextDouble is in [0,1), so the turn is in [-0.3, 0.3). For example, 0.75 gives 0.45
            // - 0.3 = +0.15.
            bot.Rotation += (float)(random.NextDouble() * (RotateBy * 2)) - RotateBy;

            bot.walk();

            

            base.update(gameTime);
        }


        public override string ToString()
        {
            return "Wandering";
        }

        public override Boolean goodToGo()
        {
            // Wandering is chosen only when update would keep it: not attacked, short of mana and
            // not low on health.
            return !(attacked() || sufficientMana() || lowHealth());
        }
    }
}
