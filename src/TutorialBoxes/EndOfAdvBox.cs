/*
 * Closing panel of the advanced tutorial, titled "end" so the base Draw shows its final prompts.
 * The count is checked before it is incremented, so the panel becomes complete on its 52nd Update.
 * After that, whenever the controlling player's Start button is down, it deactivates the tutorial
 * and opens the main menu.
 */
using ArcaneBrawlers.menuClasses;
using Microsoft.Xna.Framework.Input;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class EndOfAdvBox : TutorialBox
    {
        Tutorial tut;
        int count = 0;
        public EndOfAdvBox(Tutorial tut) : base("That concludes the advanced tutorial. Utilizing these features will speed your ability to cast deadly spells at your enemy. Good luck!")
        {
            this.tut = tut;
            title = "end";
        }

        public override void Update(Microsoft.Xna.Framework.GameTime gt)
        {
            base.Update(gt);

            GamePadState gs = GamePad.GetState(GameStateManager.controllingPlayer);

            if (count > 50)
            {
                Completed = true;
                if (gs.Buttons.Start == ButtonState.Pressed)
                {
                    tut.isActive = false;
                    GameStateManager.ActivateMenu(this, new ActionArgs("mainmenu"));
                }
            }

            count++;
        }
    }
}
