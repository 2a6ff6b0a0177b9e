/*
 * A tutorial box for single-element spells. It adds two glyph positions to the base list, draws a
 * plus glyph and an RT label at them, and completes after its counter passes 50.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class SingleElementSpellBox : TutorialBox
    {
        int count = 0;
        public SingleElementSpellBox(): base("Good job! You just fired off a single-element spell, firebolt! Each element type has a single-element spell that you can fire off rapidly by pressing       multiple times.")
        {
            list.AddLast(new Vector2(486, 168));
            list.AddLast(new Vector2(487, 175));
            // active points at the first position and is used only to draw a marker while
            // debugging.
            active = list.First;
        }
        public override void Update(GameTime gt)
        {
            
            base.Update(gt);
            // Because the check runs before the increment, this becomes true on the 52nd update.
            if (count > 50)
                Completed = true;
            count++;

        }
        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);
            // Draws in its own Begin/End batch after the base box has drawn.
            sb.Begin();

            if(debugging)
                sb.DrawString(buttonFont, ",", active.Value, Color.White, 0, Vector2.Zero, .3f, SpriteEffects.None, 0);
            // Index 0 and index 1 are read by position from the linked list, using the two points
            // added in the constructor.
            sb.DrawString(buttonFont, "+", list.ElementAt(0), Color.White, 0, Vector2.Zero, .2f, SpriteEffects.None, 0);
            sb.DrawString(font, "RT", list.ElementAt(1), Color.Black, 0, Vector2.Zero, .5f, SpriteEffects.None, 0);
            sb.End();

        }
    }
}
