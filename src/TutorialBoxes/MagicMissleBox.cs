/*
 * Tutorial step that waits for the right trigger, then swaps its hint text and marker points, then
 * completes. The counter i runs on every update. Once the trigger has passed 0.1, the first time i
 * exceeds 100 the hint changes and i restarts from 0, and the step completes when i passes 200
 * after that.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ArcaneBrawlers.menuClasses;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class MagicMissleBox:TutorialBox
    {
        bool shot = false;

        int i = 0;

        bool first = true;

        public MagicMissleBox()
            : base("Play around with the movement, and when you're ready, press and hold         to fire off your first spell. Cast some of these spells, called \"magic missles\" to continue.")
        {
            // The first point places the button glyph and the second the "RT" label, as Draw reads
            // them.
            list.AddLast(new Vector2(633, 101));
            list.AddLast(new Vector2(634, 108));
            active = list.First;
        }

        public override void Update(GameTime gt)
        {
            base.Update(gt);

            GamePadState gps = GamePad.GetState(GameStateManager.controllingPlayer);
            GamePadTriggers trig = gps.Triggers;

            if (trig.Right > 0.1f)
            {
                // Latched: releasing the trigger does not clear it.
                shot = true;
            }

            // If the trigger is first pulled after i is already past 100, the swap happens on that
            // same update.
            if (shot && i > 100)
            {
                if (first)
                {
                    list.Clear();
                    list.AddLast(new Vector2(752, 64));
                    list.AddLast(new Vector2(753, 75));
                    active = list.First;

                    fixText("You will notice that holding down       allows you to rapidly shoot magic missles. That is only true of the magic missle spell, which requires no elements to cast.");
                    
                    first = false;
                    i = 0;
                }
            }

            i++;

            // A pull by the 10th update swaps on the 102nd update, where i is 101 before the
            // check. i then restarts, so completion comes on the 302nd.
            if (shot && i > 200)
            {
                Completed = true;
            }
        }

        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);
            sb.Begin();
            if (debugging)
                sb.DrawString(buttonFont, "+", active.Value, Color.White, 0, Vector2.Zero, 0.3f, SpriteEffects.None, 0);
            sb.DrawString(buttonFont, "+", list.First.Value, Color.White, 0, Vector2.Zero, 0.2f, SpriteEffects.None, 0);
            sb.DrawString(font, "RT", list.ElementAt(1), Color.Black, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            sb.End();
        }
    }
}
