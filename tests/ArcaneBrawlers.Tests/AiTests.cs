/*
 * Checks MageBot AI behaviours on a bot built inside the shared running game: Restore's heal
 * count, element picking, when Wander and Flee hold, and the kill handshake between a behaviour
 * and the bot's update. Each test runs its body on the game thread through GameFixture.Run and
 * starts from NewBot.
 */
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
                MageBot bot = NewBot();
                bot.Health = 20;
                // With health 20 and no effects there is not enough healing yet; three DoT effects
                // with a value of -6 then count as enough.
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

        static MageBot NewBot()
        {
            // Seeding the shared game generator makes the bot's random choices repeat from run to
            // run.
            GamePlayScreen.rand = new System.Random(1);
            var bot = new MageBot(new Vector2(300, 300), PlayerIndex.Two, SinglePlayerDifficulty.Easy);
            bot.LoadContent();
            return bot;
        }

        [Fact]
        public void ElementPicksSkipPoolsThatAreLow()
        {
            game.Run(() =>
            {
                MageBot bot = NewBot();
                var behaviour = new Probe(bot);
                // With fire and air drained, every one of the 100 draws from the behaviour lands
                // on earth or water.
                bot.fMana = bot.aMana = 0;
                for (int i = 0; i < 100; i++)
                    Assert.Contains(behaviour.randomElement(new GameTime()), new[] { ElementType.Earth, ElementType.Water });

                // With no pool above 75 the bot has no element to draw.
                bot.eMana = bot.wMana = 50;
                Assert.Equal(ElementType.None, bot.randomElement());
            });
        }

        [Fact]
        public void WanderAndFleeAreChosenOnlyWhereTheirUpdateKeepsThem()
        {
            game.Run(() =>
            {
                MageBot bot = NewBot();
                bot.Health = 50;
                var wander = new Wander(bot);
                var flee = new Flee(bot);
                // Full mana ends both at once.
                Assert.False(wander.goodToGo());
                Assert.False(flee.goodToGo());
                // Short of mana, both are kept.
                bot.eMana = bot.fMana = bot.wMana = bot.aMana = 10;
                Assert.True(wander.goodToGo());
                Assert.True(flee.goodToGo());
                // Installed as the bot's behaviour while mana is still short, Wander survives one
                // update.
                bot.behavior = wander;
                wander.update(new GameTime());
                Assert.False(wander.dead());
            });
        }

        /// <summary>
        /// Minimal behaviour that only records whether its parting call, onBehaviorKill, ran.
        /// </summary>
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
                MageBot bot = NewBot();
                var probe = new Probe(bot);
                bot.behavior = probe;
                probe.kill();
                // One bot update, with only the bot itself in the entity list, must deliver
                // onBehaviorKill to the killed probe and install a different behaviour.
                bot.Update(new GameTime(), new List<Entity> { bot });
                Assert.True(probe.told);
                Assert.NotSame(probe, bot.behavior);
            });
        }
    }
}
