/*
 * xUnit tests that drive Mage, Effect and spell classes through the shared GameFixture. Each test
 * body runs inside game.Run, and private fields such as spellList, hotkeySpell and shootingSpell
 * are read by reflection through GameFixture.Field. Tests that touch the static
 * EntityManager.Entities and Mages lists call EntityManager.reset before and after, so leftovers
 * from one test cannot change counts in the next. Every mage comes from NewMage, which loads its
 * content and gives it an EntityManager before any element or fire call.
 */
using System.Collections.Generic;
using System.Linq;
using ArcaneBrawlers.gameClasses;
using ArcaneBrawlers.Spells;
using Microsoft.Xna.Framework;
using Xunit;

namespace ArcaneBrawlers.Tests
{
    /// <summary>
    /// The "game" collection makes these tests share one GameFixture and keeps them from running in
    /// parallel with other classes in that collection, which matters because they change static
    /// state.
    /// </summary>
    [Collection("game")]
    public class RuleTests
    {
        readonly GameFixture game;
        public RuleTests(GameFixture game) { this.game = game; }

        /// <summary>
        /// Builds a mage at (400,400). With the default team of -1 it uses the constructor without
        /// a team; otherwise it passes the team and the player index cast to int. LoadContent and a
        /// fresh EntityManager are set before the mage is returned.
        /// </summary>
        static Mage NewMage(PlayerIndex index, int team = -1)
        {
            Mage m = team == -1 ? new Mage(new Vector2(400, 400), index) : new Mage(new Vector2(400, 400), index, team, (int)index);
            m.LoadContent();
            m.EntityManager = new EntityManager();
            return m;
        }

        /// <summary>
        /// Short aliases so the sixteen-entry pair table below fits on four lines.
        /// </summary>
        static readonly ElementType E = ElementType.Earth, F = ElementType.Fire, W = ElementType.Water, A = ElementType.Air;

        [Fact]
        public void EachElementPairCastsItsSpellAndAHotkeyRestocksThatPair()
        {
            // Maps every ordered pair of the four elements to the spell type name it must produce.
            // Order matters: (Earth, Fire) is Eruption, but (Fire, Earth) is FireBall.
            var expected = new Dictionary<(ElementType, ElementType), string>
            {
                { (E, E), "SpikyWall" }, { (E, F), "Eruption" }, { (E, W), "HealSelf" }, { (E, A), "PoisonCloud" },
                { (F, E), "FireBall" }, { (F, F), "FireTrail" }, { (F, W), "Fog" }, { (F, A), "RingOfFire" },
                { (W, E), "CureConditions" }, { (W, F), "IceBomb" }, { (W, W), "Blizzard" }, { (W, A), "IcyBlast" },
                { (A, E), "Meteor" }, { (A, F), "Flamethrower" }, { (A, W), "ChainLightning" }, { (A, A), "LightningBolt" },
            };
            game.Run(() =>
            {
                Mage m = NewMage(PlayerIndex.One);
                foreach (var pair in expected)
                {
                    // Each pair is checked three ways. fire(-1) must return a spell, fire(2) must
                    // add one entry to the spellList queue, and fire(3) must set hotkeySpell. The
                    // pair is added again before the hotkey call so the hotkey slot gets the same
                    // pair.
                    m.clearElements();
                    m.addElement(pair.Key.Item1);
                    m.addElement(pair.Key.Item2);
                    Assert.NotNull(m.fire(-1, new GameTime()));
                    // spellList maps each queued spell to a texture. Clearing it first lets
                    // Single() below pick out exactly the spell queued by fire(2).
                    var queue = (Dictionary<Spell, Microsoft.Xna.Framework.Graphics.Texture2D>)GameFixture.Field(m, "spellList");
                    queue.Clear();
                    m.fire(2, new GameTime());
                    Spell queued = queue.Single().Key;
                    m.addElement(pair.Key.Item1);
                    m.addElement(pair.Key.Item2);
                    m.fire(3, new GameTime());
                    Spell hotkey = (Spell)GameFixture.Field(m, "hotkeySpell");
                    Assert.Equal(pair.Value, hotkey.GetType().Name);
                    Assert.Equal(pair.Value, queued.GetType().Name);
                    // Queued or hotkeyed, a spell carries the same texture.
                    Assert.True(ReferenceEquals(GameFixture.Field(hotkey, "texture"), GameFixture.Field(queued, "texture")), pair.Value);

                    // With all four pools at 100, loadHotKeySpell must put the hotkeyed pair back
                    // into the element slots in the same order.
                    m.clearElements();
                    m.eMana = m.fMana = m.wMana = m.aMana = 100;
                    m.loadHotKeySpell();
                    Assert.Equal(new[] { pair.Key.Item1, pair.Key.Item2 }, m.getElements().ToArray());
                }
                // A third element pushes out the first.
                m.addElement(A);
                // After the loop the slots hold the last restocked pair, (Air, Air). Adding Air
                // keeps that pair's second element and appends Air, giving [Air, Air].
                Assert.Equal(new[] { pair2(expected).Item2, A }, m.getElements().ToArray());
            });
        }

        /// <summary>
        /// Returns the key that Keys lists last, in the same order the foreach above walked.
        /// </summary>
        static (ElementType, ElementType) pair2(Dictionary<(ElementType, ElementType), string> d) { return d.Keys.Last(); }

        [Fact]
        public void HotkeyRestockCostsManaAndStopsWhenAPoolIsShort()
        {
            game.Run(() =>
            {
                Mage m = NewMage(PlayerIndex.One);
                m.addElement(F);
                m.addElement(W);
                // The hotkey is set to Fire then Water. With fMana 50 and wMana 10, the restock
                // charges stockCost to the fire pool and adds Fire, but leaves the water pool at
                // 10 and adds no Water. The test relies on 10 being below stockCost and 50 being
                // at least stockCost.
                m.fire(3, new GameTime());
                m.clearElements();
                m.fMana = 50; m.wMana = 10;
                m.loadHotKeySpell();
                Assert.Equal(50 - m.stockCost, m.fMana);
                Assert.Equal(10, m.wMana);
                Assert.Equal(new[] { F }, m.getElements().ToArray());
            });
        }

        [Fact]
        public void ShieldsBlockByElement()
        {
            game.Run(() =>
            {
                // Every addEffect below passes the fire element list with foe as source. The
                // assertions read the last added effect to see how the shield scaled it.
                Mage target = NewMage(PlayerIndex.One), foe = NewMage(PlayerIndex.Two);
                var fire = new List<ElementType> { F };

                // Unshielded: the whole effect lands.
                target.addEffect(new Effect(20, EffectType.DoT, 4, 1000), fire, foe);
                Assert.Equal(20, target.Effects.Last().Damage);

                // isShielded is private, so it is set by reflection; shieldElement then decides
                // how much is blocked.
                GameFixture.SetField(target, "isShielded", true);
                // A plain shield halves it.
                target.shieldElement = ElementType.None;
                target.addEffect(new Effect(20, EffectType.DoT, 4, 1000), fire, foe);
                // A plain shield halves both fields: damage 20 becomes 10 and amount 4 becomes 2.
                Assert.Equal(10, target.Effects.Last().Damage);
                Assert.Equal(2, target.Effects.Last().Amount);

                // The same element blocks it all.
                int count = target.Effects.Count;
                target.shieldElement = F;
                target.addEffect(new Effect(20, EffectType.DoT, 4, 1000), fire, foe);
                // A fully blocked effect is not added at all, so the list keeps its earlier count.
                Assert.Equal(count, target.Effects.Count);

                // A neighbouring element blocks 75%.
                target.shieldElement = ElementType.Earth;
                target.addEffect(new Effect(20, EffectType.DoT, 4, 1000), fire, foe);
                // Blocking 75% turns damage 20 into 5.
                Assert.Equal(5, target.Effects.Last().Damage);

                // The opposed element blocks 25% and drains the shield's pool.
                target.shieldElement = W;
                target.wMana = 80;
                target.addEffect(new Effect(20, EffectType.DoT, 4, 1000), fire, foe);
                // Blocking 25% turns damage 20 into 15, and the water pool drops from 80 to 0.
                Assert.Equal(15, target.Effects.Last().Damage);
                Assert.Equal(0, target.wMana);

                // Slows keep more speed behind a shield: 40% becomes 70% with a plain one.
                target.shieldElement = ElementType.None;
                target.addEffect(new Effect(0, EffectType.Slow, 40, 1000), fire, foe);
                Assert.Equal(70, target.Effects.Last().Amount);
            });
        }

        [Fact]
        public void EffectsRunOutAfterTheirLifeSpan()
        {
            game.Run(() =>
            {
                Mage m = NewMage(PlayerIndex.One);
                m.Health = 50;
                // A DoT with amount -6 raises health, so it acts as a heal. Its lifespan is 2000.
                m.addEffect(new Effect(0, EffectType.DoT, -6, 2000), new List<ElementType> { E, W }, m);
                // After 1000 the effect is still present and health is above 50. The next call
                // adds 1001, just past the 2000 lifespan, which removes it.
                m.applyEffects(1000, new GameTime());
                Assert.Single(m.Effects);
                Assert.True(m.Health > 50);
                m.applyEffects(1001, new GameTime());
                Assert.Empty(m.Effects);
            });
        }

        /// <summary>
        /// Places a mage and registers it in both EntityManager.Mages and EntityManager.Entities,
        /// so chain lightning can find it as a target.
        /// </summary>
        static Mage MageAt(PlayerIndex index, float x, float y)
        {
            Mage m = NewMage(index);
            m.Position = new Vector2(x, y);
            EntityManager.Mages.Add(m);
            EntityManager.Entities.Add(m);
            return m;
        }

        [Fact]
        public void ChainLightningHoldsAndDropsOnlyItsOwnLinks()
        {
            game.Run(() =>
            {
                EntityManager.reset();
                var arc = new animatedSprite(TextureLoader.LightningFrames, 5, "arc");
                // Player one's three mages sit 150 units apart at x 100, 250 and 400. The other
                // pair is 150 apart at (900,600) and (1050,600), far from the first group, so each
                // chain reaches only its own neighbours.
                Mage one = MageAt(PlayerIndex.One, 100, 100), near = MageAt(PlayerIndex.Two, 250, 100), next = MageAt(PlayerIndex.Three, 400, 100);
                Mage two = MageAt(PlayerIndex.Four, 900, 600), held = MageAt(PlayerIndex.Four, 1050, 600);
                var chainOne = new ChainLightningEntity(one, new EntityManager(), arc);
                var chainTwo = new ChainLightningEntity(two, new EntityManager(), arc);
                chainOne.Update(new GameTime(), EntityManager.Entities);
                chainTwo.Update(new GameTime(), EntityManager.Entities);
                // The chain hops from caster to near and from near to next, and each hop counts
                // one spellHit.
                Assert.Equal(new[] { near, next }, chainOne.affectedMages.ToArray());
                Assert.Equal(2, one.spellHits);

                // A link stretched between 200 and 300 units holds without counting new hits.
                near.Position = new Vector2(350, 100);
                next.Position = new Vector2(500, 100);
                // Caster to near is now 250 units and near to next is 150. Three updates must keep
                // both links and leave spellHits at 2.
                for (int i = 0; i < 3; i++)
                    chainOne.Update(new GameTime(), EntityManager.Entities);
                Assert.Equal(2, one.spellHits);
                Assert.True(next.IsShocked);

                // A mage passed on by a held one is dropped once it moves out of reach.
                near.Position = new Vector2(250, 100);
                next.Position = new Vector2(1200, 100);
                // near is back at 250, but next is now 950 units from near. That link breaks: next
                // loses its shock and leaves affectedMages, while near stays.
                chainOne.Update(new GameTime(), EntityManager.Entities);
                Assert.False(next.IsShocked);
                Assert.Equal(new[] { near }, chainOne.affectedMages.ToArray());

                // Releasing one chain leaves the other player's chain holding.
                chainOne.die();
                // die releases only chainOne's mages. held stays shocked and remains in
                // two.shockedMages.
                Assert.False(near.IsShocked);
                Assert.True(held.IsShocked);
                Assert.Contains(held, two.shockedMages);
                EntityManager.reset();
            });
        }

        [Fact]
        public void AnExplodedFireballHitsNoOneDirectly()
        {
            game.Run(() =>
            {
                EntityManager.reset();
                Mage owner = NewMage(PlayerIndex.One), rival = NewMage(PlayerIndex.Two);
                var ball = new FireBallProjectile(owner, owner.Position, new Vector2(10, 10), 0, TextureLoader.SpellTextures[6], 4000,
                    new List<ElementType> { F, E }, 7, EffectType.DoT, 11, 4000, new EntityManager());
                // The ball is exploded first. A direct collide with the rival afterwards must add
                // no effect.
                ball.explode(new EntityManager());
                ball.collide(rival);
                Assert.Empty(rival.Effects);
            });
        }

        [Fact]
        public void ASpellPressedAgainRegistersItsNewEntities()
        {
            game.Run(() =>
            {
                EntityManager.reset();
                Mage m = NewMage(PlayerIndex.One);
                var spells = new Spell[]
                {
                    new FireTrail(m, TextureLoader.SpellTextures[7], new EntityManager()),
                    new Flamethrower(m, TextureLoader.SpellTextures[17], new EntityManager()),
                    new SpikyWall(m, TextureLoader.SpellTextures[1], new EntityManager()),
                };
                foreach (Spell spell in spells)
                {
                    // Two press-and-release rounds must leave two distinct entities in the static
                    // list, one per press. Resetting after each spell keeps the counts from adding
                    // up across spells.
                    spell.onPress();
                    spell.onRelease();
                    spell.onPress();
                    spell.onRelease();
                    Assert.Equal(2, EntityManager.Entities.Distinct().Count());
                    EntityManager.reset();
                }

                // Both rings fly off, the second too.
                var ring = new RingOfFire(m, TextureLoader.SpellTextures[9], new EntityManager());
                for (int i = 0; i < 2; i++)
                {
                    ring.onPress();
                    ring.onRelease();
                }
                // Two presses give 24 ring projectiles, 12 per press, and each must have shot set.
                Assert.Equal(24, EntityManager.Entities.Count);
                Assert.All(EntityManager.Entities, p => Assert.True(((RingOfFireProj)p).shot));
                EntityManager.reset();
            });
        }

        [Fact]
        public void ADyingMageReleasesItsChannelledSpellOnce()
        {
            game.Run(() =>
            {
                EntityManager.reset();
                Mage m = NewMage(PlayerIndex.One);
                m.addElement(F);
                m.addElement(F);
                // Fire with Fire is FireTrail in the pair table. fire(0) stores it as
                // shootingSpell.
                m.fire(0, new GameTime());
                Assert.NotNull(GameFixture.Field(m, "shootingSpell"));
                m.Health = 0;
                // One Update at zero health must clear shootingSpell.
                m.Update(new GameTime(), EntityManager.Entities);
                Assert.Null(GameFixture.Field(m, "shootingSpell"));
                EntityManager.reset();
            });
        }

        [Fact]
        public void FireTrailSparesTeamMatesAndBurnsFoesOnce()
        {
            game.Run(() =>
            {
                EntityManager.reset();
                // Owner and mate share team 0 and foe is team 1. All three are added to Entities
                // so the trail can see them.
                Mage owner = NewMage(PlayerIndex.One, 0), mate = NewMage(PlayerIndex.Two, 0), foe = NewMage(PlayerIndex.Three, 1);
                EntityManager.Entities.AddRange(new Entity[] { owner, mate, foe });
                var trail = new FireTrailEntity(owner, 4000, owner.Position, new EntityManager(), new List<FireTrailEntity>(), true);
                // Two updates at the same spot must leave owner and mate untouched and give foe a
                // single effect, so the second pass does not add another.
                trail.Update(new GameTime(), EntityManager.Entities);
                trail.Update(new GameTime(), EntityManager.Entities);
                Assert.Empty(owner.Effects);
                Assert.Empty(mate.Effects);
                Assert.Single(foe.Effects);
                EntityManager.reset();
            });
        }
    }
}
