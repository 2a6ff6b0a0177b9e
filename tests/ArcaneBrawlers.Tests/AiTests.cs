using System.Collections.Generic;
using ArcaneBrawlers.gameClasses;
using ArcaneBrawlers.gameClasses.AiBehaviors;
using Microsoft.Xna.Framework;
using Xunit;

namespace ArcaneBrawlers.Tests
{
    [Collection("game")]
    public class AiTests
    {
        readonly GameFixture game;
        public AiTests(GameFixture game) { this.game = game; }

        [Fact]
        public void RestoreCountsHealsOverTime()
        {
            game.Run(() =>
            {
                var bot = new MageBot(new Vector2(300, 300), PlayerIndex.Two, SinglePlayerDifficulty.Easy);
                bot.LoadContent();
                bot.Health = 20;
                var restore = new Restore(bot, null);
                Assert.False(restore.sufficientHeals());
                for (int i = 0; i < 3; i++)
                    bot.addEffect(new Effect(0, EffectType.DoT, -6, 2000), new List<ElementType>(), bot);
                Assert.True(restore.sufficientHeals());
                // A damaging DoT is no heal.
                bot.Effects.RemoveAt(0);
                bot.addEffect(new Effect(0, EffectType.DoT, 6, 2000), new List<ElementType>(), bot);
                Assert.False(restore.sufficientHeals());
            });
        }

        class Probe : Behavior
        {
            public bool told;
            public Probe(MageBot bot) : base(bot) { }
            public override void onBehaviorKill() { told = true; }
        }

        [Fact]
        public void AFinishedBehaviourGetsItsPartingCallBeforeTheBotPicksAnother()
        {
            game.Run(() =>
            {
                GamePlayScreen.rand = new System.Random(1);
                var bot = new MageBot(new Vector2(300, 300), PlayerIndex.Two, SinglePlayerDifficulty.Easy);
                bot.LoadContent();
                var probe = new Probe(bot);
                bot.behavior = probe;
                probe.kill();
                bot.Update(new GameTime(), new List<Entity> { bot });
                Assert.True(probe.told);
                Assert.NotSame(probe, bot.behavior);
            });
        }
    }
}
