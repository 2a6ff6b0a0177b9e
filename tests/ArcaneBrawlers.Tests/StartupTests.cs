/*
 * Checks startup: the title screen reached by the fixture's loading run leads to the main menu,
 * and TextureLoader can be reset and loaded again. Screen transitions are awaited with
 * game.WaitFor, and UI actions run through game.Run.
 */
using System.Collections.Generic;
using System.Linq;
using ArcaneBrawlers.gameClasses;
using ArcaneBrawlers.menuClasses;
using Xunit;

namespace ArcaneBrawlers.Tests
{
    [Collection("game")]
    public class StartupTests
    {
        readonly GameFixture game;
        public StartupTests(GameFixture game) { this.game = game; }

        [Fact]
        public void TitleOpensTheMainMenu()
        {
            // The fixture has already run the loading screen up to the title.
            gameScreen title = game.Screen("title");
            Assert.NotNull(title);
            // Items are read only after the title has finished moving on screen.
            game.WaitFor(() => title.TransState == TransitionState.OnScreen, 30);

            var items = (List<menuItem>)GameFixture.Field(title, "items");
            Assert.Equal("Press Start", items[0].text);
            game.Run(() => items[0].selectEntry());

            var menu = (MenuScreen)game.Screen("mainmenu");
            game.WaitFor(() => menu.TransState == TransitionState.OnScreen, 30);
            // Only selectable items are compared, so entries that are not selectable do not affect
            // the expected list.
            Assert.Equal(new[] { "Play", "Tutorial", "Help", "Options", "Exit" },
                menu.items.Where(i => i.selectable).Select(i => i.text).ToArray());
        }

        [Fact]
        public void TexturesLoadAgainAfterAReset()
        {
            game.Run(() =>
            {
                // After a reset with the content manager, LoadContent must set isDone and refill
                // 21 spell textures and 15 mage frames before the assertions run.
                TextureLoader.reset(GameStateManager.content);
                TextureLoader.LoadContent();
                Assert.True(TextureLoader.isDone);
                Assert.Equal(21, TextureLoader.SpellTextures.Count);
                Assert.Equal(15, TextureLoader.MageFrames.Count);
            });
        }
    }
}
