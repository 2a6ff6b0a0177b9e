/*
 * AI behavior that keeps a bot attacking one target with a single held element. It stops when
 * sufficientMana fails, medHealth holds or the target is dying. Each update picks the element,
 * makes it the only one held and attacks, using a circling direction chosen at random on creation.
 * On kill it makes one last attack, using the game time saved from the latest update.
 */
using ArcaneBrawlers.Spells;
using Microsoft.Xna.Framework;
using System;

namespace ArcaneBrawlers.gameClasses.AiBehaviors
{
    class Harrass : Behavior
    {
        Mage target;
        Vector2 destination;
        Random random;
        bool circling = true;
        GameTime lastGt;

        public Harrass(MageBot bot, Mage target)
            : base(bot)
        {
            Console.WriteLine("Harrassing");

            this.target = target;

            random = new Random();

            bot.clearElements();
            // Next(0, 2) yields 0 or 1, so each circling direction is equally likely.
            circling = getBool(GamePlayScreen.rand.Next(0, 2));
        }

        public override void update(GameTime gameTime)
        {
            // Saved for onBehaviorKill, which needs a game time to make its last attack.
            lastGt = gameTime;
            if (!sufficientMana() || medHealth() || target.dying)
                kill();
            else
            {
                if (sufficientMana())
                {
                    selectElement(gameTime); //selects element for next cast based on types and whether mage has proper mana
                    bot.clearElements(); //clears elements currently held
                    bot.addElement(currentElement); //makes sure the next picked element is the one that is held

                    // Element attacks pass 0 and a magic missile (None) passes -5 as the third
                    // argument.
                    switch (currentElement) //chooses to attack with element or magic missile
                    {
                        case ElementType.Earth:
                        case ElementType.Fire:
                        case ElementType.Water:
                        case ElementType.Air:
                            bot.attack(target, circling, 0, currentElement, gameTime);
                            break;
                        case ElementType.None:
                            bot.attack(target, circling, -5, currentElement, gameTime);
                            break;
                    }
                }
                else
                {
                    destination = bot.evadePoint(target);
                    if (Vector2.Distance(destination, bot.Position) > 50)
                    {
                        bot.moveTo(destination);
                        circling = getBool(random.Next(0, 2));
                    }
                }
                base.update(gameTime);
            }
        }

        public override void onBehaviorKill()
        {
            if (target != null)
            {
                bot.attack(target, false, 1, currentElement, lastGt);
            }
            base.onBehaviorKill();
        }

        public override bool goodToGo()
        {
            // Starting needs only lowHealth to be false, while update stops as soon as medHealth
            // holds.
            return sufficientMana() && !lowHealth() && target != null;
        }

        private bool getBool(int i)
        {
            if (i == 0)
                return false;
            else
                return true;
        }

        public override string ToString()
        {
            // Reads target.Index, so target must be non-null here.
            return "Harrassing" + target.Index;
        }
    }
}
