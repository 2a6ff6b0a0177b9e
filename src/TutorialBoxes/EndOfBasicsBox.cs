/*
 * Shows the closing basics message; after more than 50 updates it marks itself completed, and
 * Start on the controlling player's pad then ends the tutorial and opens the main menu.
 */
using ArcaneBrawlers.menuClasses;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class EndOfBasicsBox : TutorialBox
    {
        Tutorial tut;
        int count = 0;
        public EndOfBasicsBox( Tutorial tut ) : base( "That's all for the basics, now go out and brawl!!!" ) 
        {
            this.tut = tut;
            title = "end";
        }

        public override void Update( GameTime gt )
        {
            base.Update( gt );
            GamePadState gps = GamePad.GetState( GameStateManager.controllingPlayer );
            // count starts at 0 and rises after this test, so the box first completes on the 52nd
            // update.
            if (count > 50)
            {
                Completed = true;
                if (gps.Buttons.Start == ButtonState.Pressed)
                {
                    tut.isActive = false;
                    GameStateManager.ActivateMenu( this, new ActionArgs( "mainmenu" ) );
                }
            }
            count++;
        }
    }
}
