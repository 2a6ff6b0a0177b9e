using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    /// <summary>
    /// A spell that removes negative effects from the player while restoring a bit of health for each removed effect.
    /// </summary>
    public class CureConditions : Spell
    {
        //Particle (just a plus) used to draw some healing textures for the spell.
        private particle refPlus;

        

        //Initial health when the spell has been fired, hpCount counting up by 4 from the initial health
        //for each heal queued.
        private float initHp;
        /// <summary>
        /// Counts up by 4 per cured effect, even when that heal is skipped, and caps how many heals
        /// are granted.
        /// </summary>
        private float hpCount;

        /// <summary>
        /// Constructs the spell and specifies the elements and who the Mage owner is.
        /// </summary>
        /// <param name="o">Mage that is using the spell.</param>
        /// <param name="t">Texture of the spell during its circulation in the spell queue.</param>
        public CureConditions(Mage o, Texture2D t)
        {
            owner = o;
            elements = new List<ElementType>();
            elements.Add(ElementType.Water);
            elements.Add(ElementType.Earth);
            texture = t;
        }

        /// <summary>
        /// Plays the cure sound effect, then removes specified effects from the caster as 
        /// well as starting the healing process.
        /// </summary>
        public override void onPress()
        {
            //Play sound
            soundFX.playCue("Heal");

            //Run through the effects, removing all of them except plain ones and lightning DoTs.
            
            //done = whether the mage's effect list has been fully walked through
            //counter = number mage's effect list is counting through in the cure
            //cureCount = number of removable effects to be cured when spell completes.
            bool done = false;
            // Index into the effect list. It is stepped back after a removal because the next
            // effect shifts into the removed slot.
            int counter = 0;
            int cureCount = 0;


            //Original mage health at cast time.
            initHp = owner.Health;
            hpCount = owner.Health;

            if (owner.Effects.Count > 0)
            {
                Effect e = owner.Effects.First();

                while (!done)
                {
                    // Plain effects, such as the heals this spell adds, and lightning damage over
                    // time are left in place.
                    if (e.Type != EffectType.None && e.Type != EffectType.LightningDoT)
                    {
                        owner.Effects.Remove(e);
                        counter--;
                        cureCount++;
                    }

                    counter++;

                    // The count is read again each pass because removals shrink the list. An
                    // emptied list ends the walk.
                    if (counter < owner.Effects.Count() && owner.Effects.Count > 0)
                    {
                        e = owner.Effects.ElementAt(counter);
                    }
                    else
                    {
                        done = true;
                    }
                }

                for (int i = 0; i < cureCount; i++)
                {
                    // Each heal is an Effect with -2 damage. Heals stop once one more would pass
                    // 100 health or hpCount goes past 100. From 90 health, three cures give heals
                    // at hpCount 90, 94 and 98, then none at 102.
                    if (owner.Health + 2f <= 100f && hpCount <= 100f)
                    {
                        owner.addEffect(new Effect(-2f, EffectType.None, 0, 100), elements, owner);
                        owner.heals++; //Add healing to a "stats" field incorporated in winning.
                    }

                    hpCount += 4;
                }
                
            }

            //Add a rotating cure symbol for flair
            Game1.particleMan.addCure(owner.Position);

        }
    }
}
