/*
 * A tutorial step that completes once the left stick is clicked while the player's mage has a
 * nonzero velocity, so clicking while standing still does nothing. Draw places a button glyph and
 * an "L" label at the two stored positions to fill the gap in the message text.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ArcaneBrawlers.menuClasses;
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class SprintBox : TutorialBox
    {
        bool stocked;
        bool shot;
        int count = 0;

        public SprintBox()
            : base("There are two more things you should know before you start brawling. First, click the" +
                    "        as you move around. You will notice that this gives you a temporary speed boost! This is useful" +
                    " for dodging, but it drains your mana quickly!")
        {
            // The first position takes the glyph and the second the "L" label; active points at
            // the first for the debug marker.
            list.AddLast(new Vector2(751, 93));
            list.AddLast(new Vector2(763, 99));
            active = list.First;
        }
        public override void Update(GameTime gt)
        {
            base.Update(gt);
            // Velocity is compared exactly with Vector2.Zero, so any nonzero movement counts.
            if (GamePad.GetState(GameStateManager.controllingPlayer).Buttons.LeftStick == ButtonState.Pressed && GamePlayScreen.staticMage.Velocity != Vector2.Zero)
            {
                Completed = true;
            }
        }
        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);

            sb.Begin();
            if (debugging)
                sb.DrawString(buttonFont, ",", active.Value, Color.White, 0.0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0.0f);
            sb.DrawString(buttonFont, " ", list.ElementAt(0), Color.White, 0.0f, Vector2.Zero, 0.25f, SpriteEffects.None, 0.0f);
            sb.DrawString(font, "L", list.ElementAt(1), Color.White);
            sb.End();
        }
    }
}
