/*
 * A tutorial step that reads the controlling player's gamepad each frame and completes in one of
 * two ways. The first is holding the left trigger while pressing A and then releasing A. The
 * second is holding the left trigger with B, X or Y pressed, which completes it at once. Draw
 * places a button glyph and an "LT" label at the two positions stored in list.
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
    public class ElementalShieldBox : TutorialBox
    {
        bool stocked;
        bool shot;
        bool done;
        int count = 0;

        public ElementalShieldBox()
            : base("Good, now while holding        press and hold an elemental button.")
        {
            // The first position takes the glyph and the second the "LT" label; active points at
            // the first for the debug marker.
            list.AddLast(new Vector2(660, 64));
            list.AddLast(new Vector2(664, 79));
            active = list.First;
        }
        public override void Update(GameTime gt)
        {
            base.Update(gt);
            GamePadState gs = GamePad.GetState(GameStateManager.controllingPlayer);

            // The .025 threshold treats any slight trigger pull as held. done latches, so A can be
            // released later even after the trigger is let go.
            if (gs.Triggers.Left > .025 && gs.Buttons.A == ButtonState.Pressed)
            {
                done = true;
            }

            if (done && gs.Buttons.A == ButtonState.Released)
            {
                Completed = true;
            }
            bool inputsPressed = false;

            if (gs.Triggers.Left > .025)
                if (gs.Buttons.B == ButtonState.Pressed || gs.Buttons.X == ButtonState.Pressed || gs.Buttons.Y == ButtonState.Pressed)
                    inputsPressed = true;

            if (inputsPressed)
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
            sb.DrawString(buttonFont, ",", list.ElementAt(0), Color.White, 0.0f, Vector2.Zero, 0.25f, SpriteEffects.None, 0.0f);
            sb.DrawString(font, "LT", list.ElementAt(1), Color.Black, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);
            sb.End();
        }
    }
}
