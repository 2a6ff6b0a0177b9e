/*
 * A tutorial box that blinks four button glyphs around the HUD's health display. It marks itself
 * completed after 51 updates, with no input needed.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class HudBoxPart2 : TutorialBox
    {
        /// <summary>
        /// i drives the blink cycle, while count only counts updates toward completion.
        /// </summary>
        int i = 0, count = 0;
        bool draw = false;
        public HudBoxPart2()
            : base("Surrounding your health are your mana pools. You have one mana pool for each type of element. You can \"stock,\" or use, elements by pressing one of the colored buttons.")
        {
            // The four points form a diamond around roughly (85,62): left, bottom, top and right.
            list.AddLast(new Vector2(31, 62));
            list.AddLast(new Vector2(85, 117));
            list.AddLast(new Vector2(85, 7));
            list.AddLast(new Vector2(138, 62));
            active = list.First;
        }
        public override void Update(GameTime gt)
        {
            base.Update(gt);
            if (i < 50)
            {
                draw = true;
            }
            else
            {
                draw = false;
                // i is reset only once it passes 100, and since i++ follows, later cycles start at
                // 1, giving about 49 visible and 52 hidden updates.
                if (i > 100)
                    i = 0;
            }
            i++;
            count++;
            // Completed turns true on the 51st update, right after the first visible phase of 50
            // updates ends.
            if (count > 50)
                Completed = true;
        }
        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);
            sb.Begin();
            if (debugging)
                sb.DrawString(buttonFont, "+", active.Value, Color.White, 0, Vector2.Zero, .3f, 0, 0);
            if (draw)
            {
                sb.DrawString(buttonFont, "&", list.ElementAt(0), Color.White, 0, Vector2.Zero, .4f, 0, 0);
                sb.DrawString(buttonFont, "\'", list.ElementAt(1), Color.White, 0, Vector2.Zero, .4f, 0, 0);
                sb.DrawString(buttonFont, "(", list.ElementAt(2), Color.White, 0, Vector2.Zero, .4f, 0, 0);
                sb.DrawString(buttonFont, ")", list.ElementAt(3), Color.White, 0, Vector2.Zero, .4f, 0, 0);
            }
            sb.End();
        }
    }
}
