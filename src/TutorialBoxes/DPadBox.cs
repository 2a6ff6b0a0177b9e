/*
 * A tutorial step whose text leaves a gap where a button glyph is drawn. It completes once the
 * controlling player's D-pad Left is seen pressed.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ArcaneBrawlers.menuClasses;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class DPadBox : TutorialBox
    {
        bool cleared = false;
        public DPadBox()
            : base("The D-pad plays an important roll as well. To clear your current elements, press         . Stock some elements now and clear them.")
        {
            // The first point places the button-font glyph in the text gap, and the second places
            // the arrow at the same x, one pixel lower.
            list.AddLast(new Vector2(766, 100));
            list.AddLast(new Vector2(766, 101));
            active = list.First;
        }
        public override void Update(GameTime gt)
        {
            base.Update(gt);
            // Reads the pad chosen by GameStateManager.controllingPlayer, which WinScreen also
            // sets when Back is pressed.
            GamePadState state = GamePad.GetState(GameStateManager.controllingPlayer);
            if (state.DPad.Left == ButtonState.Pressed)
            {
                // Latched, so releasing the D-pad later does not undo it.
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
            sb.DrawString(font, "<", list.ElementAt(1), Color.White);
            sb.End();
        }
    }
}
