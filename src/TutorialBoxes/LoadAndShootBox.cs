/*
 * A tutorial step that completes after the player has pressed A at some point and pulled the right
 * trigger at some point, in either order. Both flags latch and never reset. Draw overlays button
 * glyphs at fixed screen coordinates in the blank gaps of the message text instead of using the
 * base list of positions.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ArcaneBrawlers.gameClasses;
using ArcaneBrawlers.menuClasses;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class LoadAndShootBox : TutorialBox
    {
        private bool loaded;
        private bool shot;

        public LoadAndShootBox()
            : base("To shoot a spell you must first load one or two \"elements.\" To do this use one of" +
                  "                   Load the earth spell now by pressing            Aim with         and shoot the spell by pressing down the              ")
        {
        }

        public override void Update(GameTime gt)
        {
            base.Update(gt);

            GamePadState gs = GamePad.GetState(GameStateManager.controllingPlayer);

            // The check runs before this frame's input is read, so Completed is set one Update
            // after both flags become true.
            if (loaded && shot)
                Completed = true;

            if (gs.Buttons.A == ButtonState.Pressed)
                loaded = true;

            // shoot projectile
            if (gs.Triggers.Right > 0)
                shot = true;
        }

        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);

            sb.Begin();

            // These four glyphs sit 30 units apart on one row, each filling part of the same blank
            // run in the message.
            sb.DrawString(buttonFont, "'", new Vector2(755, 93), Color.White, 0.0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0.0f);
            sb.DrawString(buttonFont, ")", new Vector2(785, 93), Color.White, 0.0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0.0f);
            sb.DrawString(buttonFont, "(", new Vector2(815, 93), Color.White, 0.0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0.0f);
            sb.DrawString(buttonFont, "&", new Vector2(845, 93), Color.White, 0.0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0.0f);

            sb.DrawString(buttonFont, "'", new Vector2(793, 125), Color.White, 0.0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0.0f);
            sb.DrawString(buttonFont, "\"", new Vector2(493, 164), Color.White, 0.0f, Vector2.Zero, 0.2f, SpriteEffects.None, 0.0f);

            sb.DrawString(buttonFont, "+", new Vector2(493, 207), Color.White, 0.0f, Vector2.Zero, 0.2f, SpriteEffects.None, 0.0f);

            sb.End();
        }
    }
}
