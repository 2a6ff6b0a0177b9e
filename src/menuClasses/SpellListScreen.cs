/*
 * Menu screen that lists the 21 spells with their button combinations and opens a description box
 * for the selected one. The constructor fills a linked list of SpellInfoItem rows and a matching
 * list of SpellInfoBox entries that use the same title strings, and Update relies on those titles
 * to find the box for a row. setReturnName must run before the first Update, since it sets the
 * selected node and names the menu that B returns to. Update reads the controlling gamepad each
 * frame, moves the selection with the left stick and scrolls an eight-row window. Draw renders
 * that window, either the open box or the scroll arrows, and the button hints, all slid by the
 * transition offset.
 */
#region using statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers.menuClasses;
using ArcaneBrawlers.gameClasses;
using ArcaneBrawlers.gameClasses.AiBehaviors;
#endregion

namespace ArcaneBrawlers.menuClasses
{
    public class SpellListScreen : gameScreen
    {
        int width;
        int height;
        Texture2D foreground;
        Texture2D background;
        SpriteFont font;

        public List<menuItem> items = new List<menuItem>();

        /// <summary>
        /// Every spell row in display order; Draw indexes into it by position, so the order here is
        /// the order on screen.
        /// </summary>
        LinkedList<SpellInfoItem> fullList;
        /// <summary>
        /// Index of the first visible row; the window covers start through start + 7.
        /// </summary>
        int start;
        /// <summary>
        /// Draw shows totalSpellsToShow + 1 rows, so the value 7 gives eight visible rows.
        /// </summary>
        int totalSpellsToShow;
        /// <summary>
        /// Position of selectedItem in fullList, kept in step with the node so scrolling can
        /// compare it to start.
        /// </summary>
        int currentSelected;

        /// <summary>
        /// Updates since resetSelected, capped at 30; A is ignored until it passes 25.
        /// </summary>
        int count = 0;

        /// <summary>
        /// Frames the stick has been held in one direction since the last step, shared by up and
        /// down. The for-loop variable in Update is a local that shadows this field.
        /// </summary>
        int i;

        float elapsedTimeHeldDown;
        LinkedListNode<SpellInfoItem> selectedItem;

        /// <summary>
        /// Name of the menu activated when B closes this screen.
        /// </summary>
        string returnName;

        bool down;
        bool up;

        /// <summary>
        /// Previous frame's stick and A states, compared with the current ones to tell a fresh
        /// press from a hold.
        /// </summary>
        bool wasDown;
        bool wasUp;
        bool isA;
        bool wasA;
        bool isB;
        bool wasB;

        /// <summary>
        /// Box currently shown, or null while the list is shown; B leaves the screen only while it
        /// is null.
        /// </summary>
        SpellInfoBox activeBox;

        LinkedList<SpellInfoBox> boxes;

        /// <summary>
        /// Both lists are built here, but no row is selected until setReturnName or resetSelected
        /// runs.
        /// </summary>
        public SpellListScreen(Texture2D background, Texture2D foreground, SpriteFont font) : base(TransitionType.wipe, 1280, 720, "spellList")
        {
            totalSpellsToShow = 7; 
            this.background = background;
            this.font = font;
            fullList = new LinkedList<SpellInfoItem>();
            createInfoItems();
            createInfoBoxes();
        }

        public void createInfoBoxes()
        {
            // Titles here must equal the SpellInfoItem titles exactly, because Update pairs a row
            // with its box by string equality; a row with no matching title opens nothing.
            boxes = new LinkedList<SpellInfoBox>();


            SpellInfoBox temp = new SpellInfoBox("Magic Missle");
            // setInfoText wraps the text once, so each box holds its line breaks from construction
            // on.
            temp.setInfoText("A small projectile that deals low damage. This spell requires next to no mana, and can be cast rapid-fire by holding down the right trigger.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Earthbolt");
            temp.setInfoText("A special projectile that is cast when a player only has one earth element stocked. Can be cast multiple times in a row by repeatedly pressing the trigger. Causes the target to be slowed for a short time.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Wall of Spikes");
            temp.setInfoText("Hold the right trigger down to continue the casting of this spell.  You can control the direction of the line with the right joystick. This spell causes 'slow' and 'poison'.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Heal Self");
            temp.setInfoText("The mage will restore a portion of his HP. This spell is almost instantaneous, healing 8% of the mage's total health over two seconds.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Poison Cloud");
            temp.setInfoText("A poisonous gas will be summoned at the target location. Any enemy mage caught in the gas will be poisoned.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Eruption");
            temp.setInfoText("The mage starts targeting. Upon release, a volcanic blast shoots forth from the ground, dealing heavy damage and causing slow in a small AOE. This blast will also spawn random small pools of lava that deal cause heavy burning to any mages that travel across it. The lava pools have a short lifespan.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Icebolt");
            temp.setInfoText("A special projectile that is cast when a player only has one water element stocked. Can be cast multiple times in a row by repeatedly pressing the trigger. An ice bolt causes the target to be stunned for a brief moment.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Blizzard");
            temp.setInfoText("An ice storm is summoned at a target location, dealing heavy damage in a wide AOE and stunning enemies for a short period of time.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Icy Blast");
            temp.setInfoText("Immediately blasts the area around the caster with icy cold air, freezing nearby enemies in place for a short time, and slowing them for a period afterwards.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Ice Bomb");
            temp.setInfoText("An icy bomb will be summoned at the mage's location. A mage may \"cook\" the bomb by holding down the spell trigger. When released, the bomb is dropped at the mage's current location. After a time, it will explode, dealing damage and stunning nearby enemies.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Cure Conditions");
            temp.setInfoText("This spell will cure the mage of any status effects (DOT, slow, or poison) that he is affected with. The spell is instantaneous, and heals 4% of the mage's total life for every status effect removed.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Airbolt");
            temp.setInfoText("A special projectile that is cast when a player only has one air element stocked. Can be cast multiple times in a row by repeatedly pressing the trigger. Causes the target to be pushed back, away from the direction the bolt hit.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Lightning Bolt");
            temp.setInfoText("Upon casting, the player starts targeting. When released, an instantaneous bolt of pure energy is summoned from the heavens, dealing very high damage to a single target.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Flamethrower");
            temp.setInfoText("A stream of flames will be shot out in the direction the mage is facing. The flames have a short range, but as long as the trigger is held, fire and air mana will be drained, and the flames will continue to spawn. Each flame deals damage and causes burning.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Meteor");
            temp.setInfoText("When cast, the player starts targeting. Once the trigger is released, a giant meteor is summoned from the sky. A shadow of where the meteor is going to hit is displayed on the screen, and a second and a half later the meteor hits for massive damage in a large AOE.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Chain Lightning");
            temp.setInfoText("The mage summons an electric \"shield\" (offensive, not defensive) around himself, and any nearby enemies will be shocked for DOT. If any enemies are nearby to a shocked enemy, the chain will continue and they too will get shocked, at no addition cost to the caster. As long as the trigger is held, the DOT will continue (this is not a status effect) and mana will be drained. The shock can be broken by either distance (the mages move a certain distance away from each other) or the trigger is released.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Firebolt");
            temp.setInfoText("A special projectile that is cast when a player only has one fire element stocked. Can be cast multiple times in a row by repeatedly pressing the trigger. Causes burning, which deals damage over time.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Fire Trail");
            temp.setInfoText("As the player holds down the trigger, stationary balls of fire will start to spawn at his location. These have a certain lifetime before they disappear. When the player lets go of the trigger, the balls will stop spawning and the remaining balls will finish their lifetime. Each ball of fire deals a minor amount of damage and causes burning. Holding down the trigger drains fire mana.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Fireball");
            temp.setInfoText("Pressing the trigger will throw a fireball projectile. While the trigger is held down, the projectile continues to fly, able to be slightly directed by the caster. When the trigger is released, the fireball will explode, dealing medium damage in an area. If the projectile itself hits a player, it deals heavy damage and causes burning.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Fog");
            temp.setInfoText("Upon casting this spell, a cloud of fog covers a large area around the mage casting the spell (the caster). This cloud follows the player, obscuring visual representation of the player's actions. The cloud lasts for a set period of time after the trigger is pressed.");
            boxes.AddLast(temp);

            temp = new SpellInfoBox("Ring of Fire");
            temp.setInfoText("Upon casting this spell, a ring of flame (balls of fire) surrounds the mage. As long as the trigger is held down, this ring will follow the caster. If any of the balls touch an enemy, that enemy gets damaged and burnt, but the balls are not destroyed. When the trigger is released, the balls get shot off in all directions. While the trigger is held, this spell drains fire mana.");
            boxes.AddLast(temp);


        }

        public void createInfoItems()
        {
            // One list is reused for every row: it is filled with that spell's buttons, passed to
            // the constructor, then cleared before the next spell.
            List<Buttons> elements = new List<Buttons>();

            // Magic Missle takes no buttons, so it gets the list while it is still empty.
            fullList.AddLast(new SpellInfoItem("Magic Missle", elements, true));

            // Rows follow a pattern: one button gives the bolt for that group, followed by the
            // two-button combos that start with the same button.
            elements.Add(Buttons.A);
            fullList.AddLast(new SpellInfoItem("Earthbolt", elements, true));
            elements.Clear();

            elements.Add(Buttons.A);
            elements.Add(Buttons.A);
            fullList.AddLast(new SpellInfoItem("Wall of Spikes", elements, true));
            elements.Clear();

            elements.Add(Buttons.A);
            elements.Add(Buttons.X);
            fullList.AddLast(new SpellInfoItem("Heal Self", elements, true));
            elements.Clear();

            elements.Add(Buttons.A);
            elements.Add(Buttons.Y);
            fullList.AddLast(new SpellInfoItem("Poison Cloud", elements, true));
            elements.Clear();

            elements.Add(Buttons.A);
            elements.Add(Buttons.B);
            fullList.AddLast(new SpellInfoItem("Eruption", elements, true));
            elements.Clear();

            elements.Add(Buttons.X);
            fullList.AddLast(new SpellInfoItem("Icebolt", elements, true));
            elements.Clear();

            elements.Add(Buttons.X);
            elements.Add(Buttons.X);
            fullList.AddLast(new SpellInfoItem("Blizzard", elements, true));
            elements.Clear();

            elements.Add(Buttons.X);
            elements.Add(Buttons.Y);
            fullList.AddLast(new SpellInfoItem("Icy Blast", elements, true));
            elements.Clear();

            elements.Add(Buttons.X);
            elements.Add(Buttons.B);
            fullList.AddLast(new SpellInfoItem("Ice Bomb", elements, true));
            elements.Clear();

            elements.Add(Buttons.X);
            elements.Add(Buttons.A);
            fullList.AddLast(new SpellInfoItem("Cure Conditions", elements, true));
            elements.Clear();

            elements.Add(Buttons.Y);
            fullList.AddLast(new SpellInfoItem("Airbolt", elements, true));
            elements.Clear();

            elements.Add(Buttons.Y);
            elements.Add(Buttons.Y);
            fullList.AddLast(new SpellInfoItem("Lightning Bolt", elements, true));
            elements.Clear();

            elements.Add(Buttons.Y);
            elements.Add(Buttons.B);
            fullList.AddLast(new SpellInfoItem("Flamethrower", elements, true));
            elements.Clear();

            elements.Add(Buttons.Y);
            elements.Add(Buttons.A);
            fullList.AddLast(new SpellInfoItem("Meteor", elements, true));
            elements.Clear();

            elements.Add(Buttons.Y);
            elements.Add(Buttons.X);
            fullList.AddLast(new SpellInfoItem("Chain Lightning", elements, true));
            elements.Clear();

            elements.Add(Buttons.B);
            fullList.AddLast(new SpellInfoItem("Firebolt", elements, true));
            elements.Clear();

            elements.Add(Buttons.B);
            elements.Add(Buttons.B);
            fullList.AddLast(new SpellInfoItem("Fire Trail", elements, true));
            elements.Clear();

            elements.Add(Buttons.B);
            elements.Add(Buttons.A);
            fullList.AddLast(new SpellInfoItem("Fireball", elements, true));
            elements.Clear();

            elements.Add(Buttons.B);
            elements.Add(Buttons.X);
            fullList.AddLast(new SpellInfoItem("Fog", elements, true));
            elements.Clear();

            elements.Add(Buttons.B);
            elements.Add(Buttons.Y);
            fullList.AddLast(new SpellInfoItem("Ring of Fire", elements, true));
            elements.Clear();
        }

        public void setReturnName(string returnName)
        {
            this.returnName = returnName;
            resetSelected();
        }

        /// <summary>
        /// Requires fullList to be non-empty, which createInfoItems guarantees; it selects the
        /// first row, scrolls to the top and restarts the A delay.
        /// </summary>
        public void resetSelected()
        {
            foreach (SpellInfoItem s in fullList)
                s.deselect();

            selectedItem = fullList.First;
            fullList.First.Value.select();
            currentSelected = 0;
            start = 0;
            count = 0;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            int time = gameTime.TotalGameTime.Seconds;

            // B on any of the four pads leaves the screen, but only while no box is open; the loop
            // breaks at the first pad that triggers it, so the screen is closed once.
            for (int i = 0; i < 4; i++)
            {
                GamePadState gs = GamePad.GetState((PlayerIndex)i);

                if (gs.IsButtonDown(Buttons.B))
                {
                    if (activeBox == null)
                    {
                        // The return menu is activated before Close runs.
                        GameStateManager.ActivateMenu(this, new ActionArgs(returnName));
                        Close(this, new ActionArgs("spellList"));
                        break;
                    }
                }
            }

            // A and the stick are read only from the controlling player's pad.
            GamePadState gp = GamePad.GetState(GameStateManager.controllingPlayer);

            if (gp.Buttons.A == ButtonState.Pressed)
                isA = true;
            else
                isA = false;

            // Only the rising edge of A counts, so a held A toggles once. After resetSelected the
            // first 26 updates ignore A, since count must reach 26 first.
            if ((count > 25) && isA && !wasA)
            {
                if (activeBox == null)
                {
                    // Linear search by title; the first box with an equal title becomes active.
                    foreach (SpellInfoBox box in boxes)
                        if (box.title.Equals(selectedItem.Value.title))
                        {
                            activeBox = box;
                            break;
                        }
                }
                else
                    activeBox = null;
            }

            // Negative stick Y means down the list and positive means up; exactly 0 clears both.
            if (gp.ThumbSticks.Left.Y < 0)
            {
                down = true;
                up = false;
            }
            else if (gp.ThumbSticks.Left.Y > 0)
            {
                up = true;
                down = false;
            }
            else
            {
                up = false;
                down = false;
            }

            // While the stick is held, i counts frames and a step happens once it passes 20.
            // Trace: a fresh push steps and sets i to 0; the 22nd held frame sees i at 21, steps
            // and resets it, then i++ makes it 1, so later steps come every 21 frames.
            if (down && wasDown)
            {
                if (i > 20)
                {
                    if (selectedItem.Next != null)
                    {
                        selectedItem.Value.deselect();

                        selectedItem = selectedItem.Next;

                        selectedItem.Value.select();
                        currentSelected++;

                    }
                    // Reset even at the last row, so the count restarts.
                    i = 0;
                }

                i++;
            }

            else if (down && !wasDown)
            {
                // A fresh push steps at once; at the last row nothing changes and i keeps its
                // value.
                if (selectedItem.Next != null)
                {
                    selectedItem.Value.deselect();

                    selectedItem = selectedItem.Next;

                    selectedItem.Value.select();
                    currentSelected++;
                    i = 0;
                }
            }

            // Mirrors the downward hold logic, using Previous and a decrement.
            if (up && wasUp)
            {
                if (i > 20)
                {
                    if (selectedItem.Previous != null)
                    {
                        selectedItem.Value.deselect();

                        selectedItem = selectedItem.Previous;

                        selectedItem.Value.select();
                        currentSelected--;

                    }
                    i = 0;
                }

                i++;
            }

            else if (up && !wasUp)
            {
                if (selectedItem.Previous != null)
                {
                    selectedItem.Value.deselect();

                    selectedItem = selectedItem.Previous;

                    selectedItem.Value.select();
                    currentSelected--;
                    i = 0;
                }

            }

            // Keeps the selection inside the eight-row window: with start 0, moving to row 8 makes
            // start 1. One adjustment per frame is enough, because the selection moves at most one
            // row per update.
            if (currentSelected > start + totalSpellsToShow)
                start++;

            // Moving above the first visible row scrolls up by one.
            if (currentSelected < start)
                start--;


            // Stored last, so the next update compares against this frame's input.
            wasDown = down;
            wasUp = up;
            wasA = isA;
            // Capped at 30, so the counter stays small once past the A threshold of 25.
            if (count < 30)
                count++;
        }

        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            base.Draw(gameTime, sb);

            Vector2 v = Vector2.Zero;

            // Example: with TransProgress 0, In puts the screen one height above (v.Y = -height)
            // and Out one height below (v.Y = height); at 1 both give 0.
            switch (TransState)
            {
                case TransitionState.In:
                    v.Y = (TransProgress * GameStateManager.height) - GameStateManager.height;
                    break;
                case TransitionState.Out:
                    v.Y = -(TransProgress * GameStateManager.height) + GameStateManager.height;
                    break;
            }

            sb.Begin();

            sb.Draw(background, v, Color.White);



            // Local row counter, separate from the field count used for the A delay.
            int count = 0;
            // Draws rows start through start + 7, eight rows 50 pixels apart from y 200, each
            // shifted by v. ElementAt walks the linked list from the head for each row. With 21
            // spells, start tops out at 13, so the last window is rows 13 to 20.
            for (int i = start; i < start + totalSpellsToShow + 1; ++i)
            {
                fullList.ElementAt(i).Draw(sb, new Vector2(550, 200 + (count * 50)) + v);
                count++;
            }

            // An open box takes the place of the scroll arrows and is drawn over the list rows,
            // which stay beneath it.
            if (activeBox != null)
            {
                activeBox.Draw(sb);
            }
            else
            {
                // Up arrow whenever rows are hidden above.
                if (start > 0)
                    sb.Draw(TextureLoader.ScrollArrow, new Vector2(640, 180) + v, null, Color.White, 0, new Vector2(0, 25), 1, SpriteEffects.None, 0);

                // Down arrow while start + 7 is below 20, the last index of the 21 rows; at start
                // 13 it is hidden.
                if ((start + 7) < 20)
                    sb.Draw(TextureLoader.ScrollArrow, new Vector2(640, 610) + v, null, Color.White, 0, new Vector2(0, 25), 1, SpriteEffects.FlipVertically, 0);
            }

            // items starts empty here; whatever is added to it is drawn with the transition
            // progress and offset.
            foreach (menuItem item in items)
                item.draw(sb, TransProgress, 1280, 720, v.Y);

            // Hint positions are fractions of 1280 by 720: More Info at (1024, 612) and its glyph
            // at (1152, 594), drawn without the transition offset.
            sb.DrawString(GameStateManager.tutFont, "More Info ", (new Vector2(0.8f, 0.85f)) * (new Vector2(1280, 720)), Color.Black);
            sb.DrawString(GameStateManager.buttonFont, "\'", (new Vector2(0.9f, 0.825f)) * (new Vector2(1280, 720)), Color.White, 0, Vector2.Zero, 0.3f, SpriteEffects.None, 0);

            // Back sits at (1088, 648), with its glyph at (1152, 630).
            sb.DrawString(GameStateManager.tutFont, "Back ", (new Vector2(0.85f, 0.9f)) * (new Vector2(1280, 720)), Color.Black);
            sb.DrawString(GameStateManager.buttonFont, ")", (new Vector2(0.9f, 0.875f)) * (new Vector2(1280, 720)), Color.White, 0, Vector2.Zero, 0.3f, SpriteEffects.None, 0);
            sb.End();
        }
    }
}
