/*
 * A purely informational tutorial step that counts Update calls and completes once count exceeds
 * 300, which takes 302 calls, with no input needed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class ShieldChangingBox2 : TutorialBox
    {
        private int count = 0;

        public ShieldChangingBox2()
            : base("The first element of any spell that hits your elemental shield is what determines which type of damage is negated. A fireball hitting a fire shield will be completely negated.")
        {

        }

        public override void Update(GameTime gt)
        {
            base.Update(gt);

            if (count > 300)
                Completed = true;

            count++;
        }
    }
}
