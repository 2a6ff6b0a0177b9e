/*
 * Base class for bot AI behaviors, holding the controlled MageBot, a shared random generator and a
 * kill flag that kill sets and dead reports. Subclasses override update to act each frame and
 * goodToGo to say whether they apply, and they use the health, mana and attacked checks. Element
 * choice takes two steps: randomElement draws an element with mana above 25 and stamps the time,
 * then selectElement on later frames redraws once that element runs low or the stamp is over 100
 * ms old.
 */
#region using statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
#endregion

namespace ArcaneBrawlers.gameClasses.AiBehaviors
{
    public abstract class Behavior
    {
        /// <summary>
        /// Millisecond counter left to subclasses; Restore adds elapsed time to it while healing
        /// suffices and resets it otherwise.
        /// </summary>
        protected int killWait;
        protected MageBot bot;
        /// <summary>
        /// Set by kill and read by dead; nothing in this class clears it.
        /// </summary>
        bool requestDeath; 
        protected ElementType currentElement;
        protected Random rand;
        /// <summary>
        /// Total game milliseconds of the last randomElement call, the reference point for the 100
        /// ms check in selectElement.
        /// </summary>
        int elementStartTime; 

        public Behavior(MageBot bot)
        {
            this.bot = bot;
            // Every behavior draws from the one generator held by GamePlayScreen.
            rand = GamePlayScreen.rand;
        }

        public virtual void update(GameTime gameTime) { }
        public virtual void onBehaviorKill() { }

        /// <summary>
        /// Returns false here; Restore overrides it to report health below 60.
        /// </summary>
        public virtual bool goodToGo()
        {
            return false; 
        }

        //Requests to be killed
        public void kill(){ requestDeath = true; }


        //Health helpers 
        public bool lowHealth()
        {
            // Health bands: below 30 is low and 30 up to 60 is medium. Exactly 60 falls into
            // neither band.
            return bot.Health < 30f;
        }
        public bool lowHealth(Mage mage)
        {
            if (mage == null) return false;
            return mage.Health < 30f;
        }
        public bool medHealth()
        {
            return bot.Health >= 30f && bot.Health < 60f; 
        }
        public bool medHealth(Mage mage)
        {
            return mage.Health >= 30f && mage.Health < 60f;
        }
        /// <summary>
        /// False only when all four pools are at or below 20; one pool above that, such as fire at
        /// 21 with the rest at 0, makes it true.
        /// </summary>
        public bool sufficientMana()
        {
            return !((bot.fMana <= 20f) && (bot.wMana <= 20f) && (bot.eMana <= 20f) && bot.aMana <= 20f);
        }

        public bool plentifulMana()
        {
            return !((bot.fMana <= 75f) && (bot.wMana <= 75f) && (bot.eMana <= 75f) && bot.aMana <= 75f);
        }

        //Events
        public bool attacked()
        {
            return bot.attacker != null; 
        }

        public bool dead()
        {
            return requestDeath; 
        }

        //Element selection 
        public ElementType randomElement(GameTime gt)
        {
            // Total milliseconds, so the 100 ms check in selectElement holds across seconds.
            elementStartTime = (int)gt.TotalGameTime.TotalMilliseconds;
            // One draw picks the band: up to 0.25 is Air, up to 0.5 Earth, up to 0.75 Fire, and
            // anything higher Water.
            double index = rand.NextDouble(); //from 0 inclusive to 1 exclusive
            // With every pool at 25 or below, Water is returned without a draw, which also ends
            // the redraw chain. Otherwise at least one pool is above 25, so a redraw can land on
            // it; with only fire above 25, draws repeat until one falls in (0.5, 0.75].
            if (bot.aMana <= 25f && bot.eMana <= 25f && bot.fMana <= 25f && bot.wMana <= 25f)
            {
                return ElementType.Water;
            }
            if (index <= 0.25)
            {
                if (bot.aMana <= 25f)
                {
                    // When the drawn element is low, it draws again and returns that pick.
                    return randomElement(gt);
                }
                else
                    return ElementType.Air;
            }else
                if (index > 0.25 && index <= 0.5)
                {
                    if (bot.eMana <= 25f)
                    {
                        return randomElement(gt);
                    }
                    else
                        return ElementType.Earth;

                }else
                    if (index > 0.5 && index <= 0.75)
                    {
                        if (bot.fMana <= 25)
                        {
                            return randomElement(gt);
                        }
                        else
                            return ElementType.Fire;
                    }
                    else
                    {
                        if (bot.wMana <= 25f)
                        {
                            return randomElement(gt);
                        }
                        else
                            return ElementType.Water;
                    }

        }

        /// <summary>
        /// Picks a new element when the current one drops to 25 mana or below, or after more than
        /// 100 ms.
        /// </summary>
        public void selectElement(GameTime gt)
        {
            // A current element of None matches no redraw condition, so this method leaves it as
            // None.
            switch (currentElement)
            {
                case ElementType.Air:
                    // Example: a pick stamped at 5000 ms is replaced at 5101 ms even with air mana
                    // full, and the new draw can return Air again.
                    if (bot.aMana <= 25f || gt.TotalGameTime.TotalMilliseconds - elementStartTime > 100)
                    {
                        currentElement = randomElement(gt);
                    }
                    break;
                case ElementType.Earth:
                    if (bot.eMana <= 25f || gt.TotalGameTime.TotalMilliseconds - elementStartTime > 100)
                    {
                        currentElement = randomElement(gt);
                    }
                    break;
                case ElementType.Fire:
                    if (bot.fMana <= 25f || gt.TotalGameTime.TotalMilliseconds - elementStartTime > 100)
                    {
                        currentElement = randomElement(gt);
                    }
                    break;
                case ElementType.None:
                    break;
                case ElementType.Water:
                    if (bot.wMana <= 25f || gt.TotalGameTime.TotalMilliseconds - elementStartTime > 100)
                    {
                        currentElement = randomElement(gt);
                    }
                    break;
            }
        }

    }
}
