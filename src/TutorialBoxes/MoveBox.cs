/*
 * Movement step that completes once the player has pushed both the left and the right stick. It
 * draws stick icons and L/R labels over the message at four hand-placed points. Those points live
 * in the base list, and the first one is made active so the base debug mode can nudge them into
 * place.
 */
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using ArcaneBrawlers.menuClasses;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class MoveBox : TutorialBox
    {
        /// <summary>
        /// These flags latch: once set they stay true, so the sticks need not be held at the same
        /// time.
        /// </summary>
        bool moved, looked;

        public MoveBox() : base("Let's start with movement.      controls which direction your wizard travels, and        controls where he is aiming. Move and look around to continue.")
        {
            list.AddLast(new Vector2(673, 65));
            list.AddLast(new Vector2(682, 68));

            list.AddLast(new Vector2(759, 99));
            list.AddLast(new Vector2(766, 100));
            active = list.First;
        }

        public override void Update(GameTime gt)
        {
            base.Update(gt);

            GamePadState gs = GamePad.GetState(GameStateManager.controllingPlayer);
            
            // Completion is checked before this update's stick reads, so it is set one update
            // after the second stick first moves.
            if (looked && moved) { Completed = true; }
            // A push of either stick in any direction sets its flag.
            if (gs.ThumbSticks.Left != Vector2.Zero)
            {
                moved = true;
            }
            if (gs.ThumbSticks.Right != Vector2.Zero)
            {
                looked = true;
            }
            
        }

        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);
            sb.Begin();
            // The + marker shows which point debug mode is editing.
            if(debugging) sb.DrawString(buttonFont, "+", active.Value, Color.White, 0, Vector2.Zero, .3f, 0, 0);
            // The points are used in list order: icon, L, icon, R; ElementAt walks the linked list
            // from its start.
            sb.DrawString(buttonFont, " ", list.First.Value, Color.White, 0, Vector2.Zero, .2f, 0, 0);
            sb.DrawString(font, "L", list.ElementAt(1), Color.White);
            sb.DrawString(buttonFont, "\"", list.ElementAt(2), Color.White, 0, Vector2.Zero, .2f, 0, 0);
            sb.DrawString(font, "R", list.ElementAt(3), Color.White);
            sb.End();
        }
    }
}
