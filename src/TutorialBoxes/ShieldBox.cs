using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers.menuClasses; //For GameStateManager

namespace ArcaneBrawlers.TutorialBoxes
{
    /// <summary>
    /// ShieldBox is a simple box telling the user to shield for the first time, and how to conduct said shielding action.
    /// </summary>
    public class ShieldBox : TutorialBox
    {
        //Determine whether the player is holding the stock, as well as whether a shot is going to be taken.
        private bool stocked = false;
        /// <summary>
        /// Neither flag is read in this box.
        /// </summary>
        private bool shot = false;
        //Count is the how many seconds before moving to the real tutorial pg2
        private int count = 0;
        public ShieldBox()
            : base("Lastly, you need to learn to defend yourself by shielding. Bring up your generic shield by pressing and holding        ")
        {
            //Populate the list with the positions of the button prompts drawn over the text.
            list.AddLast(new Vector2(523, 135));
            list.AddLast(new Vector2(527, 147));

            active = list.First;
        }

        /// <summary>
        /// Marks the box as completed once the left trigger is being held down.
        /// </summary>
        /// <param name="gt">Current game time.</param>
        public override void Update(GameTime gt)
        {
            base.Update(gt);

            //Check for the shield trigger being held, so that the next box can be activated.
            if (GamePad.GetState(GameStateManager.controllingPlayer).Triggers.Left > 0.025)
            {
                Completed = true;
            }
        }

        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);

            sb.Begin();
            if (debugging)
                sb.DrawString(buttonFont, ",", active.Value, Color.White, 0, Vector2.Zero, .3f, SpriteEffects.None, 0);

            // Element 0 is the button glyph and element 1 is its "LT" label, so the order of the
            // positions added above matters.
            sb.DrawString(buttonFont, ",", list.ElementAt(0), Color.White, 0, Vector2.Zero, .25f, SpriteEffects.None, 0);
            sb.DrawString(font, "LT", list.ElementAt(1), Color.Black, 0, Vector2.Zero, .5f, SpriteEffects.None, 0);
            sb.End();
        }
    }
}
