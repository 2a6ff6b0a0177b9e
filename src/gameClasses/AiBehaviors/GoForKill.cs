/*
 * A bot behaviour that chases one mage and attacks it with a single chosen element each update. It
 * keeps going while mana suffices and either the bot is not low on health or the target is.
 */
using ArcaneBrawlers.gameClasses;
using System;
using Microsoft.Xna.Framework;

namespace ArcaneBrawlers.gameClasses.AiBehaviors
{
    class GoForKill : Behavior
    {
        public Mage target = null;
        public GoForKill(MageBot bot, Mage target)
            : base(bot)
        {
            Console.WriteLine("Going for the kill");
            this.target = target;
        }

        public override void update(GameTime gameTime)
        {
            if (!(sufficientMana() && (!lowHealth() || lowHealth(target))))
                kill();

            // Without a target, the bot takes its attacker. A target that is dead or above 50
            // health is dropped, so attack may receive null.
            if(target == null && bot.attacker != null)
                target = bot.attacker;

            if (target != null && ((target.Health <= 0) || (target.Health > 50)))
                target = null;
            
            // The bot's elements are cleared and replaced with the one element just selected. None
            // is attacked with -5 instead of 0 as the third argument.
            selectElement(gameTime);
            bot.clearElements();
            bot.addElement(currentElement);
            switch(currentElement)
            {
                case ElementType.Air:
                case ElementType.Earth:
                case ElementType.Fire:
                case ElementType.Water:
                    bot.attack(target, false, 0, currentElement, gameTime);
                    break;
                case ElementType.None:
                    bot.attack(target, false, -5, currentElement, gameTime);
                    break;
            }
            
            base.update(gameTime);
        }

        public override bool goodToGo()
        {
            // Usable when mana suffices and the target is low or already exists.
            return sufficientMana() && (lowHealth(target) || (target != null));
        }
        public override string ToString()
        {
            if (target != null)
                return "Trying to kill: " + target.Index;
            
            return "Noone to kill";
        }
    }

}
