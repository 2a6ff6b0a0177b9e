/*
 * Tutorial step that shows the welcome text. It marks itself completed on its 201st update,
 * counted by i, and draws only what the base box draws.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace ArcaneBrawlers.TutorialBoxes
{
    public class WelcomeBox : TutorialBox
    {
        private int i = 0;

        public WelcomeBox() : base("Welcome to the Arcane Brawlers tutorial! Within the next few minutes you will learn how to control your wizard and cast deadly spells.")
        {
            title = "WelcomeBox";
        }

        public override void Update(GameTime gt)
        {
            base.Update(gt);
            i++;
            if (i > 200)
            {
                Completed = true;
            }
        }
    }
}
