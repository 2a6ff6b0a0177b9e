/*
 * Behavior that makes a bot recover. Each update it cures afflictions or heals, moves between
 * random points near its attacker or the closest mage, fires back while attacked, and requests its
 * own end once heals have sufficed for 32 ms.
 */
#region using statements
using System;
using Microsoft.Xna.Framework;
#endregion

namespace ArcaneBrawlers.gameClasses.AiBehaviors
{
    class Restore : Behavior
    {
        Mage closestMage;
        Vector2 desination = Vector2.Zero; 
        int healCount = 0; 
        public Restore(MageBot bot, Mage Closestentities) : base(bot)
        {
            Console.WriteLine("Restoring");
            closestMage = Closestentities; 
        }
        /// <summary>
        /// Counts active DoT effects with a negative Amount, that is heals over time. There is
        /// enough healing when three or more are active or health is above 40.
        /// </summary>
        public bool sufficientHeals()
        {
            healCount = 0; 
            foreach (Effect e in bot.Effects)
            {
                if (e.Type == EffectType.DoT && e.Amount < 0) healCount++;
            }
            if ((healCount >= 3) || bot.Health > 40) return true;  
            return false; 
        }
        public override void update(GameTime gameTime)
        {
            

            // At 16 ms frames, two consecutive frames with sufficient heals reach 32; any frame
            // without them starts the count over.
            if (sufficientHeals()) killWait += gameTime.ElapsedGameTime.Milliseconds;
            else killWait = 0;

            // kill only raises the flag; the rest of this update still runs.
            if (killWait >= 32) kill();  

            if(bot.isAfflicted())
            {
                bot.cureConditions();
                
            }
            else
            {
                bot.heal();

            }
            // A Zero destination skips moveTo through short-circuiting; otherwise moveTo steps
            // toward the destination, and only a true return lets a new one be chosen.
            if (desination == Vector2.Zero || bot.moveTo(desination))
            {
                if (attacked())
                {
                    bot.clearElements();
                    bot.addElement(ElementType.None);
                    bot.addElement(ElementType.None);
                    bot.shootAt(bot.attacker,gameTime);
                    desination = bot.randomPoint(bot.attacker.Position);
                    // Dropping an attacker under 5 health sends later frames to the closestMage
                    // branch.
                    if (bot.attacker.Health < 5f) { bot.attacker = null; }
                } 
                else if(bot.attacker == null && closestMage != null)
                {
                    desination = bot.randomPoint(closestMage.Position); 
                }
            }

            base.update(gameTime);
        }


        public void  getAttacker()
        {
            // Needs closestMage set whenever no attacker is present.
            if (bot.attacker == null) desination = bot.randomPoint(closestMage.Position); 
        }
       
        public override string ToString()
        {
            if (bot.attacker == null) return "Restoring self, not avoiding"; 
            return "Restoring self and avoiding: " + bot.attacker.Index; 
        }

        public override bool goodToGo()
        {
            // True for any health below 60.
            return lowHealth() || medHealth(); 
        }

    }
}
