/*
 * A tutorial message with no input. It marks itself Completed after a fixed number of Update
 * calls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers.gameClasses;
using ArcaneBrawlers.menuClasses;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class ShieldChangingBox : TutorialBox
    {
        private bool moreInfo = false;

        private int count = 0;

        public ShieldChangingBox() : base("Notice that your shield changes colors. This means that you" +
            " have turned your shield into an elemental shield. The color of the shield determines which type of" + 
            " damage is negated when hit by any spell.")
        {
        }

        public override void Update(GameTime gt)
        {
            base.Update(gt);
            // The check comes before the increment, so Completed is first set on the 302nd Update,
            // when count is 301.
            if (count > 300) Completed = true;
            count++;
        }
    }
}
