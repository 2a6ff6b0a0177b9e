/*
 * A timed tutorial step that completes after its counter passes 200 Update calls, whatever the
 * input. Draw fills four gaps in the message with two button glyphs and the "RT" and "LB" labels.
 * Each is drawn at one of the four positions added to list in the constructor.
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
    public class UpTo5SpellsBox : TutorialBox
    {
        bool stocked;
        bool shot;
        int i = 0;

        public UpTo5SpellsBox()
            : base("Great! You can now fire this spell off by simply pressing the" +
                    "        as normal. However! You can stock up to 5 spells in this chain, by repeatedly stocking" +
                    " elements and pressing             to throw them into the chain.")
        {
            list.AddLast(new Vector2(532, 94));
            list.AddLast(new Vector2(737, 157));
            list.AddLast(new Vector2(530, 103));
            list.AddLast(new Vector2(757, 168));
            // active starts at the last position rather than the first; it only affects the debug
            // marker.
            active = list.Last;
        }

        public override void Update(GameTime gt)
        {
            base.Update(gt);

            // i is incremented before the check, so Completed is set on the 201st call, when i
            // becomes 201.
            i++;
            if (i > 200)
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
            // Order matters: entries 0 and 1 are the glyph positions and entries 2 and 3 the label
            // positions, so reordering the AddLast calls moves which item lands where.
            sb.DrawString(buttonFont, "+", list.ElementAt(0), Color.White, 0.0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0.0f);
            sb.DrawString(buttonFont, "*", list.ElementAt(1), Color.White, 0.0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0.0f);
            sb.DrawString(font, "RT", list.ElementAt(2), Color.Black);
            sb.DrawString(font, "LB", list.ElementAt(3), Color.Black);
            sb.End();
        }
    }
}
