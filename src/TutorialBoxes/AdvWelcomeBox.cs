/*
 * Opening panel of the advanced tutorial that counts its own updates and marks itself complete
 * once more than 200 have run, that is, from the 201st Update on.
 */
namespace ArcaneBrawlers.TutorialBoxes
{
    public class AdvWelcomeBox : TutorialBox
    {
        int i = 0;
        public AdvWelcomeBox() : base("Welcome to the Arcane Brawlers advanced spellcrafting tutorial! Here you will learn the      specifics of the spell chain, hotkey, and D-Pad.")
        {
            title = "WelcomeBox";
        }

        public override void Update(Microsoft.Xna.Framework.GameTime gt)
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
