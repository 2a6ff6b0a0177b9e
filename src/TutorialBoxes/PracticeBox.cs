/*
 * Tutorial message that completes by itself after a fixed number of updates, with no player input
 * checked.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ArcaneBrawlers.gameClasses;
using ArcaneBrawlers.menuClasses;


namespace ArcaneBrawlers.TutorialBoxes
{
	public class PracticeBox : TutorialBox
	{
        private int count = 0;

		public PracticeBox() : 
            base("Learn to control the shielding system to protect yourself, "
                 + "sprint to dodge enemy spells, and stocking elements to "
                 + "cast continually more            powerful spells.")
		{
		}

        public override void Update(GameTime gt)
        {
            base.Update(gt);
            // count is checked before it grows, so call n sees n−1 and completion comes on the
            // 102nd Update; the wait counts calls, not elapsed time.
            if (count > 100) Completed = true;
            count++;
        }
	}
}
