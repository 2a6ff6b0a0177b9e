/*
 * Tutorial step that completes once the player has stocked fire and then pulled the right trigger.
 * Update watches the element list of the static gameplay mage and the controlling player's pad.
 * Draw places button glyphs and an RT label over the message at the points held in the inherited
 * list.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ArcaneBrawlers.gameClasses;
using ArcaneBrawlers.menuClasses;

namespace ArcaneBrawlers.TutorialBoxes
{
	public class FireBoltLoadBox : TutorialBox
	{
        /// <summary>
        /// stocked and shot are only ever set to true, so each step counts once and later changes
        /// to the element list do not undo it.
        /// </summary>
        private bool stocked;
        private bool shot;
        
        public FireBoltLoadBox() : 
            base("Try pressing      once. You will notice a ball of fire "
                 + "that appears next to your wizard. This means you have one "
                 + "element of fire currently stocked. Now try pressing      "
                 + " as many times as you would like.")
        {

            // In order, the points where Draw puts the ")" glyph, the "+" glyph and the RT label.
            list.AddLast(new Vector2(517, 59));
            list.AddLast(new Vector2(581, 167));
            list.AddLast(new Vector2(582, 174));
            
            active = list.First;
            stocked = false;
            shot = false;
            title = "firebolt";
		}

        public override void Update(GameTime gt)
        {
            base.Update(gt);

            GamePadState gps = GamePad.GetState(
                GameStateManager.controllingPlayer);

            if (GamePlayScreen.staticMage.getElements().Count > 0)
            {
                // Only the first stocked element is checked, so fire counts only when it heads the
                // list.
                if (GamePlayScreen.staticMage.getElements().First()
                                             == ElementType.Fire)
                {
                    stocked = true;
                }
            }

            // The trigger counts past 0.1 of its travel, and only once fire has been seen; because
            // stocked is set earlier in the same Update, a trigger held on the frame fire appears
            // already counts.
            if (stocked && gps.Triggers.Right > 0.1)
            {
                shot = true;
            }
            
            if (stocked && shot) Completed = true;
        }

        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);

            sb.Begin();
            if (debugging) 
                sb.DrawString(buttonFont, ",", active.Value, Color.White, 0f,
                              Vector2.Zero, 0.3f, SpriteEffects.None, 0f);
            sb.DrawString(buttonFont, ")", list.ElementAt(0), Color.White,
                0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0f);
            sb.DrawString(buttonFont, "+", list.ElementAt(1), Color.White,
                0f, Vector2.Zero, 0.2f, SpriteEffects.None, 0f);
            sb.DrawString(font, "RT", list.ElementAt(2), Color.Black, 0f,
                          Vector2.Zero, 0.5f, SpriteEffects.None, 0f);
            sb.End();
        }
	}
}
