/*
 * A tutorial step driven by a frame counter i, which starts once the player presses the right
 * shoulder button with more than one element stocked. After that press, i counts up to 100 frames.
 * Past 30 the message and label positions change once, past 50 the mage's stocked elements are
 * cleared once, and past 75 another right shoulder press completes the step. The stocked, first
 * and cleared flags keep each stage from repeating.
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
    public class HotKeySpellBox : TutorialBox
    {
        bool stocked;
        bool restocked = false;
        int i = 0;
        bool cleared = false;
        bool first = true;

        public HotKeySpellBox() : base("Another neat trick you can utilise is the hotkey button. Stock your favorite two elements, and then press            ."+
                " Do this now.")
        {
            list.AddLast(new Vector2(448, 125));
            list.AddLast(new Vector2(465, 137));
            active = list.First;
        }
        public override void Update(GameTime gt)
        {
            base.Update(gt);
            GamePadState gs = GamePad.GetState(GameStateManager.controllingPlayer);

            // Because stocked latches, holding the button on later frames cannot reset i to 0.
            if (GamePlayScreen.staticMage.getElements().Count > 1 && gs.Buttons.RightShoulder == ButtonState.Pressed && !stocked)
            {
                stocked = true;
                i = 0;
            }

            if (stocked && i > 30)
            {
                if(first)
                {
                    list.Clear();
                    list.AddLast(new Vector2(526, 125));
                    list.AddLast(new Vector2(541, 137));
                    active = list.First;
                    fixText("Good! Notice there was no visual change, but indeed you have selected that spell as your hotkey." +
                            " Pressing the            at any further time will now immediately stock that spell. We cleared your stocked elements to show you this. Bring up your hotkey spell now.");
                    first = false;
                }
            }

            if (stocked)
            {
                // i is capped at 100. All thresholds below are under 100, so once passed they stay
                // true.
                if(i < 100)
                    i++;

                if (i > 50 && !cleared)
                {
                    GamePlayScreen.staticMage.clearStocked();
                    cleared = true;
                }

                // Waiting until i exceeds 75, after the clear at 51, means the second press is
                // counted only once the elements have been emptied.
                if (i > 75)
                {
                    if (gs.Buttons.RightShoulder == ButtonState.Pressed)
                        restocked = true;
                }
            }

            if (stocked && restocked)
            {
                Completed = true;
            }
        }
        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);

            sb.Begin();
            if (debugging)
                sb.DrawString(buttonFont, "+", active.Value, Color.White, 0.0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0.0f);
            sb.DrawString(buttonFont, "-", list.First.Value, Color.White, 0.0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0.0f);
            sb.DrawString(font, "RB", list.ElementAt(1), Color.Black);
            sb.End();
        }
    }
}
