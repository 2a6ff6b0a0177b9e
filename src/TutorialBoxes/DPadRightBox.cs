/*
 * Same pattern as DPadBox, but for D-pad Right. The prompt's gap gets a button glyph and a >
 * arrow, and the box completes once the controlling player presses Right.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ArcaneBrawlers.menuClasses;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class DPadRightBox : TutorialBox
    {
        bool cleared = false;
        public DPadRightBox()
            : base("To clear your set hotkey (in order to make a new one) press         . Try this now.")
        {
            // Unlike DPadBox, the arrow sits 20 pixels right of the glyph (534 vs 514) and one
            // pixel lower.
            list.AddLast(new Vector2(514, 100));
            list.AddLast(new Vector2(534, 101));
            active = list.First;
        }
        public override void Update(GameTime gt)
        {
            base.Update(gt);
            GamePadState state = GamePad.GetState(GameStateManager.controllingPlayer);
            if (state.DPad.Right == ButtonState.Pressed)
            {
                // Stays true once set, so a single frame with Right held is enough.
                cleared = true;
            }
            if (cleared == true)
            {
                Completed = true;
            }
        }
        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);
            sb.Begin();
            if (debugging)
                sb.DrawString(buttonFont, "+", active.Value, Color.White, 0, Vector2.Zero, .3f, 0, 0);
            sb.DrawString(buttonFont, "!", list.First.Value, Color.White, 0, Vector2.Zero, .2f, 0, 0);
            sb.DrawString(font, ">", list.ElementAt(1), Color.White);
            sb.End();
        }
    }
}
