/*
 * Exercises menus, tutorials, options and input on the shared running game. Tutorial tests compare
 * the class names in a tutorial's private box list, read through Boxes, and leave through the main
 * menu. Other tests press menu entries with GameFixture.Choose or selectEntry. Some feed keys
 * straight into MonoGame's keyboard state through HoldKey and wait frames for the game to read
 * them. Tests that change the static volumes or the vibration setting reset them before they end,
 * since the game and its statics outlive each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ArcaneBrawlers.gameClasses;
using ArcaneBrawlers.menuClasses;
using ArcaneBrawlers.TutorialBoxes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace ArcaneBrawlers.Tests
{
    [Collection("game")]
    public class MenuTests
    {
        readonly GameFixture game;
        public MenuTests(GameFixture game) { this.game = game; }

        string[] Boxes(Tutorial tut)
        {
            // Type names of the boxes in the tutorial's private list, in list order.
            return ((LinkedList<TutorialBox>)GameFixture.Field(tut, "list")).Select(b => b.GetType().Name).ToArray();
        }

        [Fact]
        public void BasicTutorialRunsItsBoxesInOrderAndBackLeaves()
        {
            game.Choose("tutorialSelection", "Basic");
            Tutorial tut = game.Game.tutorial;
            // Choosing Basic starts the tutorial at once, with its eighteen boxes and a single
            // mage in the arena.
            Assert.True(tut.isActive);
            Assert.Equal(new[] { "WelcomeBox", "MoveBox", "MagicMissleBox", "HudBox", "HudBoxPart2", "FireBoltLoadBox",
                "SingleElementSpellBox", "ManaInfoBox", "BigGunsBox", "FireBallBox", "SprintBox", "ShieldBox",
                "ElementalShieldBox", "ShieldChangingBox", "ShieldInfoBox", "ShieldChangingBox2", "PracticeBox", "EndOfBasicsBox" }, Boxes(tut));
            Assert.Single(EntityManager.Mages);

            // The welcome box completes on its own after 200 updates.
            var active = (LinkedListNode<TutorialBox>)GameFixture.Field(tut, "activeBox");
            game.WaitFor(() => active.Value.Completed, 60);

            // Back, as the tutorial sends it: the match goes and the main menu comes.
            game.Run(() => { tut.isDone = true; tut.isActive = false; GameStateManager.ActivateMenu(tut, new ActionArgs("mainmenu")); });
            // Leaving removes the match screen and brings the main menu on.
            Assert.Null(game.Screen("game"));
            Assert.NotEqual(TransitionState.OffScreen, game.Screen("mainmenu").TransState);
        }

        [Fact]
        public void AdvancedTutorialEndsOnTheMainMenu()
        {
            game.Choose("tutorialSelection", "Advanced");
            Tutorial tut = game.Game.tutorial;
            Assert.Equal(new[] { "AdvWelcomeBox", "SpellCombosBox", "SpellChainBox", "UpTo5SpellsBox", "NoMagicMisslesBox",
                "HotKeySpellBox", "DPadBox", "DPadRightBox", "EndOfAdvBox" }, Boxes(tut));
            // The advanced list ends with a box titled "end"; activating the main menu from it
            // closes the match.
            TutorialBox end = ((LinkedList<TutorialBox>)GameFixture.Field(tut, "list")).Last();
            Assert.Equal("end", end.title);
            game.Run(() => GameStateManager.ActivateMenu(end, new ActionArgs("mainmenu")));
            Assert.Null(game.Screen("game"));
        }

        [Fact]
        public void TutorialTextWrapsAtFiftyCharactersOnWordBoundaries()
        {
            string words = "Press the right trigger to shoot a magic missile at the wizard standing across the arena from you";
            // The constructor breaks long text into lines.
            var box = new TutorialBox(words);
            string text = (string)GameFixture.Field(box, "text");
            string[] lines = text.Split('\n');
            Assert.True(lines.Length > 1);
            Assert.All(lines, l => Assert.True(l.Length <= 51, l));
            // Joined without separators, the lines give back the input, so breaks are only
            // inserted and no character is lost; each line may hold up to 51 characters.
            Assert.Equal(words, string.Join("", lines));
        }

        [Fact]
        public void TimedBoxesCompleteAfterTheirCount()
        {
            var hud = new HudBox();
            // The check runs before each update, so Completed is still false after 50 updates and
            // becomes true only after the 51st.
            for (int i = 0; i <= 50; i++)
            {
                Assert.False(hud.Completed);
                hud.Update(new GameTime());
            }
            Assert.True(hud.Completed);
        }

        [Fact]
        public void SpellListReturnsToHelpOrToThePauseHelp()
        {
            var list = (SpellListScreen)game.Screen("spellList");
            game.Choose("Help", "Spell List");
            // Opened from Help, the spell list records Help as the screen to return to.
            Assert.Equal("Help", GameFixture.Field(list, "returnName"));
            Assert.NotEqual(TransitionState.OffScreen, list.TransState);

            // Every spell in the list opens its own info box.
            var items = (LinkedList<SpellInfoItem>)GameFixture.Field(list, "fullList");
            var boxes = (LinkedList<SpellInfoBox>)GameFixture.Field(list, "boxes");
            Assert.Equal(21, items.Count);
            // Every one of the 21 spell entries has an info box with the same title.
            Assert.All(items, i => Assert.Contains(boxes, b => b.title == i.title));

            game.Choose("singlePlayer", "Easy");
            game.Choose("NumOfBots", "One");
            // Opened from the in-match help, the return target becomes PauseHelp; Quit on the
            // pause menu then leaves the match.
            game.Choose("PauseHelp", "Spell List");
            Assert.Equal("PauseHelp", GameFixture.Field(list, "returnName"));
            game.Choose("pause", "Quit");
        }

        [Fact]
        public void VolumesRiseInStepsOfTenUpToAHundredAndReachTheSoundBanks()
        {
            var options = game.Menu("Options");
            menuItem sfx = options.items.First(i => i.actionTitle == "SoundFX");
            menuItem music = options.items.First(i => i.actionTitle == "MusicVol");
            game.Run(() => { GameStateManager.sfxVol = 80; GameStateManager.mVol = 0; });
            for (int i = 0; i < 3; i++)
                game.Run(() => sfx.selectEntry());
            game.Run(() => music.selectEntry());
            Assert.Equal(100, GameStateManager.sfxVol);
            Assert.Equal(10, GameStateManager.mVol);

            game.Frames(2);
            // After two frames the volumes reach the private static audio engine of soundFX as
            // fractions: 100 becomes 1 and 10 becomes 0.1.
            var audio = (AudioEngine)typeof(soundFX).GetField("audio", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Equal(1f, game.Run(() => audio.GetGlobalVariable("sfxvolume")), 3);
            Assert.Equal(0.1f, game.Run(() => audio.GetGlobalVariable("musicvolume")), 3);

            bool vibration = GameStateManager.vibration;
            game.Run(() => options.items.First(i => i.actionTitle == "ChangeVib").selectEntry());
            // ChangeVib flips the vibration setting; the original value is written back on the
            // next line.
            Assert.Equal(!vibration, GameStateManager.vibration);
            game.Run(() => { GameStateManager.sfxVol = 100; GameStateManager.mVol = 100; GameStateManager.vibration = vibration; });
        }

        /// <summary>Holds a key on the game's keyboard for some frames, as SDL reports it.</summary>
        void HoldKey(Keys key, int frames)
        {
            // MonoGame's private static list of held keys; the key is added and removed on the
            // game thread.
            var down = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            game.Run(() => down.Add(key));
            game.Frames(frames);
            game.Run(() => down.Remove(key));
            // Two more frames let the game see the release, so the next press counts as new.
            game.Frames(2);
        }

        [Fact]
        public void EnterChoosesTheSelectedEntryOncePerPress()
        {
            var options = game.Menu("Options");
            menuItem sfx = options.items.First(i => i.actionTitle == "SoundFX");
            game.Run(() => GameStateManager.sfxVol = 50);
            game.Choose("mainmenu", "Options");
            game.WaitFor(() => options.TransState == TransitionState.OnScreen, 30);
            // Down is pressed at most three times, stopping as soon as the sound entry is
            // selected.
            for (int i = 0; i < 3 && !game.Run(() => sfx.selected); i++)
                HoldKey(Keys.Down, 2);
            Assert.True(sfx.selected);

            // Held for many frames, Enter raises the volume by one step only.
            HoldKey(Keys.Enter, 10);
            // From 50, one held Enter raises the volume to 60 only; a fresh press then takes it to
            // 70.
            Assert.Equal(60, GameStateManager.sfxVol);
            HoldKey(Keys.Enter, 2);
            Assert.Equal(70, GameStateManager.sfxVol);
            game.Run(() => GameStateManager.sfxVol = 100);
            game.Choose("Options", "Back");
        }

        [Fact]
        public void UnselectedEntriesEaseBackToUnitScale()
        {
            var item = new menuItem(GameStateManager.font, "Play", Vector2.Zero, true, menuItem.behavior.grow);
            item.scale = .5f;
            for (int i = 0; i < 60; i++)
                item.update(new GameTime());
            // Sixty updates bring a scale of 0.5 back within 0.9 to 1.
            Assert.InRange(item.scale, .9f, 1f);
        }

        [Fact]
        public void ExitOnTheMainMenuEndsTheGame()
        {
            var exiting = typeof(GameStateManager).GetField("isExiting", BindingFlags.NonPublic | BindingFlags.Static);
            // Run on one game frame, so the flag is taken back before the manager acts on it.
            bool set = game.Run(() =>
            {
                // Choosing Exit is expected to set the private isExiting flag, whose value the
                // closure returns.
                game.Menu("mainmenu").items.First(i => i.text == "Exit").selectEntry();
                bool value = (bool)exiting.GetValue(null);
                exiting.SetValue(null, false);
                return value;
            });
            Assert.True(set);
        }
    }
}
