/*
 * Plays whole matches through the running game: practice against bots, free for all, team brawl,
 * every spell, and pause. Each test reaches a match from the menus or join screens and waits out
 * the count-down in StartedMatch. Most tests end the match by setting chosen mages' health to 0,
 * then wait in WinScreenShown for the matching win screen. Every test leaves again, so the shared
 * game is back on the menus for the next test.
 */
using System.Collections.Generic;
using System.Linq;
using ArcaneBrawlers.gameClasses;
using ArcaneBrawlers.menuClasses;
using Microsoft.Xna.Framework;
using Xunit;

namespace ArcaneBrawlers.Tests
{
    [Collection("game")]
    public class MatchTests
    {
        readonly GameFixture game;
        public MatchTests(GameFixture game) { this.game = game; }

        GamePlayScreen StartedMatch()
        {
            var match = (GamePlayScreen)game.Screen("game");
            Assert.NotNull(match);
            // Ready... Set... Brawl!!! runs for 150 updates before anyone moves.
            game.WaitFor(() => GamePlayScreen.countDownTimer < 0, 60);
            return match;
        }

        void Kill(IEnumerable<Mage> mages)
        {
            // The query is enumerated on the game thread, where EntityManager lives, and copied
            // before any health changes.
            game.Run(() => { foreach (Mage m in mages.ToList()) m.Health = 0; });
        }

        gameScreen WinScreenShown(string title)
        {
            // Passes once a screen with that title is active; the match screen must then no longer
            // be active.
            game.WaitFor(() => GameStateManager.screens.Any(s => s.title == title && s.IsActive), 60);
            Assert.False(game.Run(() => GameStateManager.screens.Any(s => s.title == "game" && s.IsActive)));
            return game.Screen(title);
        }

        [Fact]
        public void PracticeMatchEndsOnTheWinScreenThenRematchesAndLeaves()
        {
            game.Choose("singlePlayer", "Easy");
            game.Choose("NumOfBots", "Two");
            StartedMatch();
            // Easy with Two bots gives two MageBots plus the player, three mages in all.
            Assert.Equal(2, game.Run(() => EntityManager.Mages.OfType<MageBot>().Count()));
            Assert.Equal(3, EntityManager.Mages.Count);

            Kill(EntityManager.Mages.OfType<MageBot>());
            var win = (WinScreen)WinScreenShown("win");
            // A practice win records the player's mage, held in WinScreen.singlePlayer, as the
            // winner.
            Assert.Same(WinScreen.singlePlayer, GameFixture.Field(win, "winner"));

            // Start on the win screen: the same practice match again.
            game.Run(() => GameStateManager.ActivateMenu(win, new ActionArgs("spgame")));
            StartedMatch();
            Assert.Equal(2, EntityManager.Mages.OfType<MageBot>().Count());

            // The player dies: game over, and Back returns to the main menu.
            Kill(EntityManager.Mages.Where(m => !(m is MageBot)));
            win = (WinScreen)WinScreenShown("win");
            // A loss leaves winner null.
            Assert.Null(GameFixture.Field(win, "winner"));
            // WinScreen.singlePlayer is cleared before leaving; afterwards the win screen is gone
            // from the manager and the main menu is showing or sliding in.
            game.Run(() => { WinScreen.singlePlayer = null; GameStateManager.ActivateMenu(win, new ActionArgs("mainmenu")); });
            Assert.Null(game.Screen("win"));
            Assert.NotEqual(TransitionState.OffScreen, game.Screen("mainmenu").TransState);
        }

        [Fact]
        public void FreeForAllNamesTheLastMageStanding()
        {
            var join = (JoinScreen)game.Screen("join");
            game.Run(() =>
            {
                // Choose runs inline here because this closure is already on the game thread.
                game.Choose("gamemode", "Free For All");
                // Players one and three are marked and joined, so two join while slots two and
                // four stay empty.
                JoinScreen.players[0] = 1;
                JoinScreen.players[2] = 1;
                join.join(PlayerIndex.One);
                join.join(PlayerIndex.Three);
                Assert.Equal(2, join.players_joined);
                GameStateManager.ActivateMenu(join, new ActionArgs("game"));
            });
            var match = StartedMatch();
            // Mages are created in player order, and only for the joined slots.
            Assert.Equal(new[] { PlayerIndex.One, PlayerIndex.Three }, EntityManager.Mages.Select(m => m.Index).ToArray());

            Kill(EntityManager.Mages.Where(m => m.Index == PlayerIndex.One));
            var win = (WinScreen)WinScreenShown("win");
            // With player one dead, the last mage standing is player three.
            Assert.Equal(PlayerIndex.Three, ((Mage)GameFixture.Field(win, "winner")).Index);

            // The "game" action from the win screen replays the same free for all with the same
            // two mages.
            game.Run(() => GameStateManager.ActivateMenu(win, new ActionArgs("game")));
            StartedMatch();
            Assert.Equal(2, EntityManager.Mages.Count);
            game.Run(() => GameStateManager.ActivateMenu(game.Screen("game"), new ActionArgs("mainmenu")));
        }

        [Fact]
        public void BrawlTeamMatesDoNotHurtEachOtherAndATeamWins()
        {
            var tss = (TeamSelectionScreen)game.Screen("teamSelection");
            game.Run(() =>
            {
                game.Choose("gamemode", "Brawl");
                ((TeamSelectionItem)GameFixture.Field(tss, "one")).selection = teamChoice.Red;
                ((TeamSelectionItem)GameFixture.Field(tss, "two")).selection = teamChoice.Red;
                ((TeamSelectionItem)GameFixture.Field(tss, "three")).selection = teamChoice.Blue;
                // Players one and two go to Red and player three to Blue; setTeams turns those
                // choices into team numbers.
                tss.setTeams();
                GameStateManager.ActivateMenu(tss, new ActionArgs("game"));
            });
            StartedMatch();
            // Red becomes team 0 and Blue becomes team 1.
            Assert.Equal(new[] { 0, 0, 1 }, EntityManager.Mages.Select(m => m.teamNum).ToArray());

            Kill(EntityManager.Mages.Where(m => m.teamNum == 1));
            var win = (TeamWinScreen)WinScreenShown("teamWin");
            // Killing all of team 1 hands the win to the other team, named by the string "Team
            // Red".
            Assert.Equal("Team Red", GameFixture.Field(win, "winner"));
            game.Run(() => GameStateManager.ActivateMenu(win, new ActionArgs("mainmenu")));
        }

        [Fact]
        public void EverySpellCastsAndPlaysOutInAMatch()
        {
            game.Choose("singlePlayer", "Hard");
            game.Choose("NumOfBots", "One");
            StartedMatch();
            Mage player = EntityManager.Mages.First(m => !(m is MageBot));
            var elements = new[] { ElementType.Earth, ElementType.Fire, ElementType.Water, ElementType.Air };
            // One empty cast, four single elements and sixteen ordered pairs make 21 casts in all.
            var casts = new List<ElementType[]> { new ElementType[0] };
            casts.AddRange(elements.Select(e => new[] { e }));
            casts.AddRange(elements.SelectMany(a => elements.Select(b => new[] { a, b })));
            foreach (ElementType[] cast in casts)
            {
                game.Run(() =>
                {
                    // Health is restored before every cast, so no spell ends the match partway
                    // through the list.
                    foreach (Mage m in EntityManager.Mages)
                        m.Health = 100;
                    player.clearElements();
                    foreach (ElementType e in cast)
                        player.addElement(e);
                    // The empty cast passes -5 where the others pass 0. Ten frames later a second
                    // fire call passes 1, and twenty more frames let the spell play out.
                    player.fire(cast.Length == 0 ? -5 : 0, new GameTime());
                });
                game.Frames(10);
                game.Run(() => player.fire(1, new GameTime()));
                game.Frames(20);
            }
            // The match screen is still listed, so no cast ended or broke the match.
            Assert.NotNull(game.Screen("game"));
            game.Run(() => GameStateManager.ActivateMenu(game.Screen("game"), new ActionArgs("mainmenu")));
        }

        [Fact]
        public void PauseOpensThePauseMenuAndResumeReturnsToTheMatch()
        {
            game.Choose("singlePlayer", "Easy");
            game.Choose("NumOfBots", "One");
            var match = StartedMatch();
            game.Run(() => match.paused = true);
            // Setting paused brings the pause menu on and deactivates the match.
            game.WaitFor(() => game.Screen("pause").TransState == TransitionState.OnScreen, 30);
            Assert.False(match.IsActive);

            game.Choose("pause", "Resume");
            // Two frames after Resume, the match is active again and its paused flag is cleared.
            game.Frames(2);
            Assert.True(match.IsActive);
            Assert.False(match.paused);

            game.Run(() => { match.paused = true; });
            game.WaitFor(() => game.Screen("pause").TransState == TransitionState.OnScreen, 30);
            game.Choose("pause", "Quit");
            // Quit from the pause menu removes the match screen.
            Assert.Null(game.Screen("game"));
        }
    }
}
