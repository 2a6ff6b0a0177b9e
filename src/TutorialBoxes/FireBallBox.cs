/*
 * A tutorial step that teaches casting a fireball. Each Update polls the tutorial mage's stocked
 * elements. Once the first two are Fire then Earth, stocked becomes true, and nothing in this
 * class clears it again. After that, any pull of the right trigger above 0.025 marks the step
 * Completed. Draw places two button glyphs from buttonFont over the help text, at the two stored
 * positions in list order.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers.gameClasses;
using ArcaneBrawlers.menuClasses;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class FireBallBox : TutorialBox
    {
        private bool stocked = false;

        private bool shot = false;

        private int count = 0;

        public FireBallBox() : base("Try this out now. To cast a fireball, press" + 
            "      for fire and then      for earth. Now, press and hold the right trigger" +
            " to shoot the ball. To make the fireball explode some distance away, release the trigger when you wish!")
        {
            // These are the screen positions of the two glyphs. Draw reads them by index,
            // ElementAt(0) for ')' and ElementAt(1) for '\''.
            list.AddLast(new Vector2(832, 60)); list.AddLast(new Vector2(569, 94));
            // In debugging mode, a "," marker is drawn at this active point.
            active = list.First;
            title = "fireball";
        }

        public override void Update(GameTime gt)
        {
            base.Update(gt);

            GamePadState state = GamePad.GetState(GameStateManager.controllingPlayer);
            // This count check has to come before ElementAt(1), which would throw on a list with
            // fewer than two elements.
            if (GamePlayScreen.staticMage.getElements().Count > 1)
            {
                if ((GamePlayScreen.staticMage.getElements().First() == ElementType.Fire) &&
                    (GamePlayScreen.staticMage.getElements().ElementAt(1) == ElementType.Earth))
                {
                    stocked = true;
                }
            }
            // Triggers.Right runs from 0 to 1, so 0.025 counts as the slightest pull.
            if (stocked && state.Triggers.Right > .025)
            {
                Completed = true;
            }
        }

        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);

            sb.Begin();

            if (debugging) sb.DrawString(buttonFont, ",", active.Value, Color.White, 0, Vector2.Zero, .3f, SpriteEffects.None, 0);
            // These are the same characters SpellInfoItem.getButtonChars uses for Buttons.B and
            // Buttons.A.
            sb.DrawString(buttonFont, ")", list.ElementAt(0), Color.White, 0, Vector2.Zero, .3f, SpriteEffects.None, 0);
            sb.DrawString(buttonFont, "'", list.ElementAt(1), Color.White, 0, Vector2.Zero, .3f, SpriteEffects.None, 0);

            sb.End();
        }
    }
}
