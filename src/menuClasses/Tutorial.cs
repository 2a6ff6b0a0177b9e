/*
 * Walks the player through a sequence of tutorial boxes in a linked list, using the basic set or
 * the advanced set depending on advancedTut. Initialize and reset build the list and point
 * activeBox at its first node. While isActive is set, Update runs the current box, lets a
 * completed box activate what follows it, and moves to the next node on a fresh Start press. Back
 * leaves for the main menu at any point. Draw shows only the active box, using this component's
 * own SpriteBatch.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ArcaneBrawlers.TutorialBoxes;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.menuClasses
{
    public class Tutorial : DrawableGameComponent
    {
        //A doubly-linked list that will have multiple tutorial boxes that will be popped up and shown to the user.
        private LinkedList<TutorialBox> list;
        private LinkedListNode<TutorialBox> activeBox;
        private ArcaneBrawlers.gameClasses.Mage mage;

        private bool bPushed = false;
        private bool wasBPushed = false;
        /// <summary>
        /// startPushed holds this frame's Start state and wasStartPushed holds last frame's, so a
        /// box advances once per press rather than on every frame Start is held.
        /// </summary>
        private bool startPushed = false;
        private bool wasStartPushed = false;
        private bool xPushed = false;
        private bool wasXPushed = false;
        private bool advancedTut = false;
        public bool isDone = false;

        private SpriteBatch sb;
        public bool isActive = false;

        public Tutorial(Game game)
            : base(game)
        {
            list = new LinkedList<TutorialBox>();
        }

        public override void Initialize()
        {
            sb = new SpriteBatch(Game.GraphicsDevice);
            populateList();
            activeBox = list.First;
            isDone = false;
            base.Initialize();
        }
        public void populateList()
        {
            // Clearing first lets reset swap between the basic and advanced sets without leftover
            // boxes.
            list.Clear();

            if (!advancedTut)
            {
                //Add elements
                list.AddLast(new WelcomeBox());
                list.AddLast(new MoveBox());
                list.AddLast(new MagicMissleBox());
                list.AddLast(new HudBox());
                list.AddLast(new HudBoxPart2());
                list.AddLast(new FireBoltLoadBox());
                list.AddLast(new SingleElementSpellBox());
                list.AddLast(new ManaInfoBox());
                list.AddLast(new BigGunsBox());
                list.AddLast(new FireBallBox());
                list.AddLast(new SprintBox());
                list.AddLast(new ShieldBox());
                list.AddLast(new ElementalShieldBox());
                list.AddLast(new ShieldChangingBox());
                list.AddLast(new ShieldInfoBox());
                list.AddLast(new ShieldChangingBox2());
                list.AddLast(new PracticeBox());
                // EndOfBasicsBox and EndOfAdvBox are the only boxes given a reference to this
                // Tutorial.
                list.AddLast(new EndOfBasicsBox(this));
            }
            else
            {
                list.AddLast(new AdvWelcomeBox());
                list.AddLast(new SpellCombosBox());
                list.AddLast(new SpellChainBox());
                list.AddLast(new UpTo5SpellsBox());
                list.AddLast(new NoMagicMisslesBox());
                list.AddLast(new HotKeySpellBox());
                list.AddLast(new DPadBox());
                list.AddLast(new DPadRightBox());
                list.AddLast(new EndOfAdvBox(this));
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (isActive)
            {
                if (mage == null)
                {
                    // The mage is fetched on the first active frame, and again after reset sets it
                    // to null.
                    mage = GamePlayScreen.staticMage;
                }

                GamePadState gps = GamePad.GetState(GameStateManager.controllingPlayer);
                if (activeBox != null)
                {
                    activeBox.Value.Update(gameTime);

                    //If the current box is done, activate what follows it and move on to the next box once Start is pressed.
                    if (activeBox.Value.Completed)
                    {
                        // activateNext is called on every frame while the box stays completed, not
                        // just once.
                        activeBox.Value.activateNext();
                    }
                   
                    if (activeBox.Value.Completed)
                    {
                        if (gps.Buttons.Start == ButtonState.Pressed)
                        {
                            startPushed = true;
                        }
                        else
                        {
                            startPushed = false;
                        }

                        // On the last box Next is null, so activeBox stays where it is and Start
                        // only clears the stocked spells.
                        if (startPushed && !wasStartPushed)
                        {
                            if (activeBox.Next != null)
                                activeBox = activeBox.Next;

                            // Drops any spells queued on the mage between boxes, once the mage
                            // fetched above exists.
                            if (mage != null)
                                mage.clearStocked();
                        }
                    }

                    // Back is read as a held state every frame. It sets isDone and clears isActive
                    // before handing control to the main menu.
                    if (gps.Buttons.Back == ButtonState.Pressed)
                    {
                        isDone = true;
                        isActive = false;
                        GameStateManager.ActivateMenu(this, new ActionArgs("mainmenu"));
                    }

                    // These copies come after every read in this frame, so the next Update
                    // compares against this frame's button state.
                    wasBPushed = bPushed;
                    wasXPushed = xPushed;
                    wasStartPushed = startPushed;
                }

                if (activeBox == null)
                {
                    isActive = false;
                }
                
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (isActive && activeBox != null)
            {
                activeBox.Value.Draw(sb);
            }

            base.Draw(gameTime);
        }

        /// <summary>
        /// Rebuilds the chosen set and restarts from the first box. isActive is left unchanged, so
        /// the caller must set it before Update does anything.
        /// </summary>
        public void reset(bool adv)
        {
            advancedTut = adv;
            populateList();
            activeBox = list.First;
            mage = null;
            isDone = false;
        }
    }
}
