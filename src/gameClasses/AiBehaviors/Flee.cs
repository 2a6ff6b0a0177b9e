/*
 * A bot behaviour that keeps moving to random points while mana is short. When it has been
 * attacked, it shoots back and heads for a point chosen from the attacker's position.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace ArcaneBrawlers.gameClasses.AiBehaviors
{
    class Flee : Behavior
    {
        private Vector2 desination = Vector2.Zero;

        public Flee(MageBot bot)
            : base(bot)
        {
            Console.WriteLine("Fleeing");
        }

        public override void update(GameTime gameTime)
        {
            // kill() does not return here, so the rest of this update still runs.
            if (sufficientMana())
                kill();

            // Vector2.Zero stands for no destination yet; a new point is picked when none exists
            // or when moveTo returns true.
            if (desination.Equals(Vector2.Zero) || bot.moveTo(desination))
            {
                if (attacked())
                {                        
                    bot.shootAt(bot.attacker, gameTime);
                    desination = bot.randomPoint(bot.attacker.Position);
                }
                else
                    desination = bot.randomPoint();
            }

            base.update(gameTime);
            
        }

        public override string ToString()
        {
            if (bot.attacker != null)
                return "Fleeing from: " + bot.attacker.Index;
            
            return "Fleeing";
        }
        /// <summary>
        /// Checks mana only: suitable while mana is short, since update ends the behavior once it
        /// suffices.
        /// </summary>
        public override bool goodToGo()
        {
            return !sufficientMana();
        }

    }
}
