/*
 * Keeps a fixed pool of 1024 particles, shared by every instance through static fields, with a
 * queue holding the free ones. Each add method takes a particle off the queue when one is free,
 * randomizes position, velocity and rotation with randomPos and RandomNumber, and re-arms it
 * through resetParticle with textures loaded in LoadContent. Update advances only live particles
 * and returns each to the queue once its lived count reaches its life. Draw hands every pooled
 * particle to its draw method with the SpriteBatch made in Initialize. The constructor, reset and
 * clearAll all rebuild the whole pool at once.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers;

namespace ArcaneBrawlers
{
    public class particleManager : DrawableGameComponent
    {
        /// <summary>
        /// Fixed pool of 1024 particles. It is static, so every particleManager and the static
        /// reset share it, and rebuilding replaces its objects without changing its length.
        /// </summary>
        static particle[] particles = new particle[1024];
        /// <summary>
        /// Free particles waiting for reuse. size() takes the pool length minus this count, so a
        /// particle must sit here at most once and only while it is not alive.
        /// </summary>
        private static Queue<particle> deadParticles = new Queue<particle>();
        /// <summary>
        /// Created in Initialize and passed to every particle's draw call.
        /// </summary>
        SpriteBatch sb;
        /// <summary>
        /// Nine frames, indices 0 to 8, wrapped in a new animatedSprite for each blood spurt.
        /// </summary>
        List<Texture2D> bloodSpurtFrames = new List<Texture2D>();

        private Texture2D fireyExplosion;
        List<Texture2D> fire = new List<Texture2D>();
        List<Texture2D> fireBall = new List<Texture2D>();
        List<Texture2D> water = new List<Texture2D>();
        List<Texture2D> earth = new List<Texture2D>();
        List<Texture2D> air = new List<Texture2D>();
        List<Texture2D> heal = new List<Texture2D>();
        List<Texture2D> blizzard = new List<Texture2D>();
        List<Texture2D> snow = new List<Texture2D>();
        List<Texture2D> leaves = new List<Texture2D>();
        List<Texture2D> fog = new List<Texture2D>();
        List<Texture2D> stormCloud = new List<Texture2D>();
        List<Texture2D> poisonBubble = new List<Texture2D>();
        List<Texture2D> poisonCloud = new List<Texture2D>();
        List<Texture2D> lightning = new List<Texture2D>();
        List<Texture2D> ember = new List<Texture2D>();
        List<Texture2D> lightningBolt = new List<Texture2D>();
        List<Texture2D> lava = new List<Texture2D>();
        List<Texture2D> spikes = new List<Texture2D>();
        List<Texture2D> dirt = new List<Texture2D>();
        List<Texture2D> cureConditions = new List<Texture2D>();

        /// <summary>
        /// One static generator behind RandomNumber and randomPos, so all instances draw from the
        /// same sequence.
        /// </summary>
        private static Random m_Rand = new Random();

        /// <summary>
        /// Rebuilds the shared pool, so constructing a second manager discards whatever particles
        /// were alive under the first one.
        /// </summary>
        public particleManager(Game game) : base(game)
        {
            // Clearing first keeps the queue to exactly the 1024 new objects; leftover entries
            // would push its count past the pool length and make size() negative.
            deadParticles.Clear();
            for (int i = 0; i < particles.Length; i++)
            {
                // Each slot gets a fresh particle with a null texture and zero vectors, then joins
                // the free queue.
                particles[i] = new particle(null, Vector2.Zero, Vector2.Zero, 0, particle.behavior.grow, 0, 0, 0, 0, false);
                deadParticles.Enqueue(particles[i]);
            }
        }

        /// <summary>
        /// Live particle count. Right after construction it is 1024 - 1024 = 0, and after three
        /// single-particle add calls it is 3.
        /// </summary>
        public int size()
        {
            return particles.Length - deadParticles.Count;
        }
        /// <summary>
        /// Static twin of the constructor and clearAll, usable without an instance. It replaces
        /// every pool object rather than flagging the old ones dead.
        /// </summary>
        public static void reset()
        {
            deadParticles.Clear();
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new particle(null, Vector2.Zero, Vector2.Zero, 0, particle.behavior.grow, 0, 0, 0, 0, false);
                deadParticles.Enqueue(particles[i]);
            }
        }
        public override void Initialize()
        {
            // The SpriteBatch is made before base.Initialize, which in XNA's DrawableGameComponent
            // is what triggers LoadContent.
            sb = new SpriteBatch(Game.GraphicsDevice);
            base.Initialize();
        }

        protected override void LoadContent()
        {
            // Asset names are built by appending the loop index, so this loads anim/bloodSpurt/0
            // through anim/bloodSpurt/8.
            for (int i = 0; i < 9; i++)
            {
                bloodSpurtFrames.Add(Game.Content.Load<Texture2D>("anim/bloodSpurt/"+i));
            }

            fireyExplosion = Game.Content.Load<Texture2D>("sweetExplosion");
            spikes.Add(Game.Content.Load<Texture2D>("spikewall/spikewall"));
            // Dirt, cure, storm cloud, fire, both lightning sets, ember, fireball and heal each
            // load three textures, indices 0 to 2.
            for (int i = 0; i < 3; i++)
            {
                dirt.Add(Game.Content.Load<Texture2D>("spikewall/dirt" + i));
            }
            for (int i = 0; i < 3; i++)
            {
                cureConditions.Add(Game.Content.Load<Texture2D>("cureConditions" + i));
            }
            for (int i = 0; i < 3; i++)
            {
                stormCloud.Add(Game.Content.Load<Texture2D>("stormCloud" + i));
            }
            for (int i = 0; i < 3; i++)
            {
                fire.Add(Game.Content.Load<Texture2D>("fire" + i));
            }
            for (int i = 0; i < 3; i++)
            {
                lightning.Add(Game.Content.Load<Texture2D>("testLightning32"+i));
            }
            for (int i = 0; i < 3; i++)
            {
                lightningBolt.Add(Game.Content.Load<Texture2D>("testLightning3264"+i));
            }
            for (int i = 0; i < 3; i++)
            {
                ember.Add(Game.Content.Load<Texture2D>("ember" + i));
            }
            for (int i = 0; i < 3; i++)
            {
                fireBall.Add(Game.Content.Load<Texture2D>("fireBall" + i));
            }
            for (int i = 0; i < 3; i++)
            {
                heal.Add(Game.Content.Load<Texture2D>("heal" + i));
            }
            // Blizzard, poison, snow, leaf and steam each load four textures, indices 0 to 3.
            for (int i = 0; i < 4; i++)
            {
                blizzard.Add(Game.Content.Load<Texture2D>("blizzard" + i));
            }
            for (int i = 0; i < 4; i++)
            {
                poisonCloud.Add(Game.Content.Load<Texture2D>("poison" + i));
            }
            for (int i = 0; i < 4; i++)
            {
                snow.Add(Game.Content.Load<Texture2D>("snow" + i));
            }
            for (int i = 0; i < 4; i++)
            {
                leaves.Add(Game.Content.Load<Texture2D>("leaf" + i));
            }
            for (int i = 0; i < 4; i++)
            {
                fog.Add(Game.Content.Load<Texture2D>("steam" + i));
            }
            // This loop starts at 1, so it loads lava1 to lava3 and index 0 of the list holds
            // lava1.
            for (int i = 1; i < 4; i++)
            {
                lava.Add(Game.Content.Load<Texture2D>("lava" + i));
            }
            // A single texture, read as poisonBubble[0] by addPosionBubble.
            poisonBubble.Add(Game.Content.Load<Texture2D>("bubble"));
        }
        /// <summary>
        /// Shifts the spot by up to 4 units on each axis and adds a quarter turn to the given
        /// angle; for example, angle 0 becomes about 1.571 radians.
        /// </summary>
        public void addBloodSpurt(Vector2 position, Vector2 velocity, float angle)
        {
            position += (randomPos(-Vector2.One, Vector2.One) * 4);
            // Each add method checks the free queue first, because Queue.Dequeue throws on an
            // empty queue; with no free particle the effect is skipped.
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(new animatedSprite(bloodSpurtFrames,4,"bloodSpurt"), position, velocity, 0,angle+(float)(Math.PI/2), particle.behavior.none, particle.path.linear, 0.65f, 1.5f, 1.5f, 20,false,false);
        }
        /// <summary>
        /// Passes the same arguments as addFireTrail, so both produce the same kind of particle.
        /// </summary>
        public void addTest(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            // Casting to int truncates RandomNumber(0, 2), which lies in [0, 2), so the texture
            // index is 0 or 1.
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(fire[(int)RandomNumber(0, 2)], position, vel, RandomNumber(-0.2, 0.2), particle.behavior.shrink, 0.95f, 1f, 0f, 15,true,true);
        }
        public void addStormCloud(Vector2 position)
        {
            // The cloud's velocity is up to 3 on each axis, and it starts up to 60 units from the
            // given point on each axis.
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One))*3;
            Vector2 offset = (randomPos(-Vector2.One, Vector2.One))*60;
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(stormCloud[(int)RandomNumber(0, 2)], position+offset, vel, RandomNumber(-0.2, 0.2), particle.behavior.shrink, particle.path.colorFlicker, 0.95f, 1.75f,0, 60,true);
        }
        public void addFireTrail(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(fire[(int)RandomNumber(0, 2)], position, vel, RandomNumber(-0.2, 0.2), particle.behavior.shrink, 0.95f, 1f, 0f, 15,true,true);
        }
        public void addTinyFire(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            // Differs from addFireTrail only in passing 0.5f where that method passes 1f.
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(fire[(int)RandomNumber(0, 2)], position, vel, RandomNumber(-0.2, 0.2), particle.behavior.shrink, 0.95f, 0.5f, 0f, 15,true,true);
        }
        /// <summary>
        /// Spawns a fire particle and an ember at the same point with the caller's velocity.
        /// </summary>
        public void addFT(Vector2 position, Vector2 velocity)
        {
            // Two particles are dequeued, so at least two must be free; with only one free,
            // neither is spawned.
            if (deadParticles.Count > 1)
            {
                deadParticles.Dequeue().resetParticle(fire[(int)RandomNumber(0, 2)], position, velocity, RandomNumber(-0.2, 0.2), particle.behavior.grow, particle.path.linear, 0.95f, 0f, 2f, 15, true);
                deadParticles.Dequeue().resetParticle(ember[(int)RandomNumber(0, 2)], position, velocity, RandomNumber(-0.4, 0.4), particle.behavior.none, particle.path.random, 0.95f, 0.5f, 0.5f, 15, true);
            }
        }
        public void addCureConditions(Vector2 position)
        {
            if (deadParticles.Count > 1)
                deadParticles.Dequeue().resetParticle(cureConditions[(int)RandomNumber(0, 2)], position, (randomPos(-Vector2.One, Vector2.One)), RandomNumber(-0.2, 0.2), particle.behavior.none, particle.path.random, 0.95f, 1f, 1f, 20, true);
        }
        public void addTinyCureConditions(Vector2 position)
        {
            if (deadParticles.Count > 1)
                deadParticles.Dequeue().resetParticle(cureConditions[(int)RandomNumber(0, 2)], position, (randomPos(-Vector2.One, Vector2.One)), RandomNumber(-0.2, 0.2), particle.behavior.none, particle.path.linear, 1f, 0.5f, 0.5f, 20, false);
        }
        public void addLava(Vector2 position, float scale)
        {
            // Position is replaced by a random point within 25 units on each axis, and both
            // particles below use that point.
            position = randomPos(position - new Vector2(25, 25), position + new Vector2(25, 25));
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            if (deadParticles.Count > 1)
            {
                // The lava particle gets Vector2.Zero as its velocity and the caller's scale,
                // while the ember gets the random vel.
                deadParticles.Dequeue().resetParticle(lava[(int)RandomNumber(0, 2)], position, Vector2.Zero, RandomNumber(-0.025, 0.025), particle.behavior.shrink, particle.path.linear, 0.95f, scale, 0f, 50, true);
                deadParticles.Dequeue().resetParticle(ember[(int)RandomNumber(0, 2)], position, vel, RandomNumber(-0.4, 0.4), particle.behavior.none, particle.path.random, 0.95f, 0.5f, 0.5f, 15, true);
            }
        }
        /// <summary>
        /// Same pair as addLava, but without the position jitter, with rotation 0, and with 30 in
        /// place of 50 in the lava call.
        /// </summary>
        public void addFlyingLava(Vector2 position, float scale)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            if (deadParticles.Count > 1)
            {
                deadParticles.Dequeue().resetParticle(lava[(int)RandomNumber(0, 2)], position, Vector2.Zero, 0, particle.behavior.shrink, particle.path.linear, 0.95f, scale, 0f, 30, true);
                deadParticles.Dequeue().resetParticle(ember[(int)RandomNumber(0, 2)], position, vel, RandomNumber(-0.4, 0.4), particle.behavior.none, particle.path.random, 0.95f, 0.5f, 0.5f, 15, true);
            }
        }
        public void addEmber(Vector2 position)
        {
            // Doubling gives a velocity of up to 2 on each axis.
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One))*2;
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(ember[(int)RandomNumber(0, 2)], position, vel, RandomNumber(-0.4, 0.4), particle.behavior.none, particle.path.random, 0.95f, 0.5f, 0.5f, 50, true,true);
        }
        /// <summary>
        /// A single spike texture placed at the exact point with zero velocity and rotation.
        /// </summary>
        public void addSpike(Vector2 position)
        {
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(spikes[0], position, Vector2.Zero, 0, particle.behavior.shrink, particle.path.linear, 0.95f, 1f, 0f, 100, false,false);
        }
        public void addDirt(Vector2 position)
        {
            // Dirt flies out at up to 10 on each axis; addDirtMeteor below uses up to 16.
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One)*10);
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(dirt[(int)RandomNumber(0, 2)], position, vel, RandomNumber(-0.4, 0.4), particle.behavior.shrink, particle.path.linear, 0.98f, 1f, 0f, 75,true,false);
        }
        public void addDirtMeteor(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One)*16);
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(dirt[(int)RandomNumber(0, 2)], position, vel, RandomNumber(-0.4, 0.4), particle.behavior.shrink, particle.path.linear, 0.95f, 1f, 0f, 75,true);
        }
        public void addBlizzard(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            // Spread over a 200 by 200 square centred on the given point.
            position = randomPos(position - new Vector2(100, 100), position + new Vector2(100, 100));
            // RandomNumber(0, 3) truncates to 0, 1 or 2, so the index stays within the four loaded
            // blizzard textures.
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(blizzard[(int)RandomNumber(0, 3)], position, vel, RandomNumber(-0.05, 0.05), particle.behavior.shrink, 0.95f, 5f, 0f, 50, true,false);
        }
        public void addIcyBlast(Vector2 position)
        {
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(blizzard[(int)RandomNumber(0, 3)], position, Vector2.Zero, RandomNumber(-0.05, 0.05), particle.behavior.grow, 0.95f, 0f, 10f, 75, true,false);
        }
        public void addIceEffect(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            position = randomPos(position - new Vector2(5, 5), position + new Vector2(5, 5));
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(blizzard[(int)RandomNumber(0, 3)], position, vel, RandomNumber(-0.05, 0.05), particle.behavior.shrink, 0.95f, 0.5f, 0f, 50, true,false);
        }
        /// <summary>
        /// Spawns a blizzard particle at the exact point, then a snow particle up to 25 units away
        /// that shares the same velocity.
        /// </summary>
        public void addIceBomb(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(blizzard[(int)RandomNumber(0, 3)], position, vel, RandomNumber(-0.2, 0.2), particle.behavior.grow, 0.95f, 1f, 7f, 50, true,false);
            position = randomPos(position - new Vector2(25, 25), position + new Vector2(25, 25));
            // Checked again on its own, so when only one particle is free, just the blizzard part
            // appears.
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(snow[(int)RandomNumber(0, 3)], position, vel, RandomNumber(-0.2, 0.2), particle.behavior.grow, 0.95f, 1f, 7f, 50, true,false);
        }

        public void addPoisonCloud(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            // Spread over a 200 by 200 square, like addBlizzard and addSnow.
            position = randomPos(position - new Vector2(100, 100), position + new Vector2(100, 100));
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(poisonCloud[(int)RandomNumber(0, 3)], position, vel, RandomNumber(-0.05, 0.05), particle.behavior.shrink, 0.95f, 3f, 0f, 50, true, false);
        }

        public void addFog(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            // Spread within 50 units on each axis.
            position = randomPos(position - new Vector2(50, 50), position + new Vector2(50, 50));
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(fog[(int)RandomNumber(0, 3)], position, vel, RandomNumber(-0.05, 0.05), particle.behavior.shrink, 0.95f, 3f, 0f, 150, true,false);
        }
        public void addTinyFog(Vector2 position)
        {
            // Halving keeps the drift under 1 on each axis.
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One))/2;
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(fog[(int)RandomNumber(0, 3)], position, vel, RandomNumber(-0.05, 0.05), particle.behavior.shrink, 0.95f, 0.25f, 0f, 50, true,false);
        }
        public void addSmoke(Vector2 position)
        {
            // Multiplying by zero leaves the smoke with no velocity, while still drawing two
            // numbers from the shared generator.
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One))*0;
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(fog[(int)RandomNumber(0, 3)], position, vel, RandomNumber(-0.05, 0.05), particle.behavior.grow, 0.95f, 0.25f, 1.5f, 25, true,false);
        }
        public void addSnow(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            position = randomPos(position - new Vector2(100, 100), position + new Vector2(100, 100));
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(snow[(int)RandomNumber(0, 3)], position, vel, RandomNumber(-0.05, 0.05), particle.behavior.shrink, 0.95f, 5f, 0f, 50, true,false);
        }
        public void addFireDot(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            position = randomPos(position - new Vector2(25, 25), position + new Vector2(25, 25));
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(fire[(int)RandomNumber(0, 2)], position, vel, RandomNumber(-0.2, 0.2), particle.behavior.grow, 0.95f, 0f, 1f, 15,true,true);
        }
        public void addPosionBubble(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            position = randomPos(position - new Vector2(25, 25), position + new Vector2(25, 25));
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(poisonBubble[0], position, vel, RandomNumber(-0.2, 0.2), particle.behavior.grow, 0.95f, 0f, 2f, 15,true,false);
        }
        public void addHeal(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            position = randomPos(position - new Vector2(25, 25), position + new Vector2(25, 25));
            // Heal particles are given rotation 0 instead of a random spin.
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(heal[(int)RandomNumber(0, 3)], position, vel, 0, particle.behavior.grow, 0.95f, 0f, 1f, 15,true,false);
        }
        public void addCure(Vector2 position)
        {
            position = randomPos(position - new Vector2(25, 25), position + new Vector2(25, 25));
            // Same texture set as addHeal, but with zero velocity.
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(heal[(int)RandomNumber(0, 3)], position, Vector2.Zero, 0, particle.behavior.shrink, 0.95f, 3f, 0f, 30,true,false);
        }
        public void addLightningDoT(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            position = randomPos(position - new Vector2(25, 25), position + new Vector2(25, 25));
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(lightning[(int)RandomNumber(0, 2)], position, vel, RandomNumber(-0.2, 0.2), particle.behavior.grow, 0.95f, 0f, 1f, 15,true,false);
        }
        /// <summary>
        /// Aims the sprite from the drift. Target is position + vel, so Atan2 of position - target
        /// is the angle of -vel; for vel (0, 2) that is Atan2(-2, 0) = -π/2.
        /// </summary>
        public void addLightningDoT(Vector2 position, float velo)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One))*velo;
            Vector2 target = position + vel;
            float angle = (float)Math.Atan2(position.Y - target.Y, position.X - target.X);
            // The jitter is applied after the angle is taken, so it moves the particle without
            // changing that angle.
            position = randomPos(position - new Vector2(25, 25), position + new Vector2(25, 25));
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(lightning[(int)RandomNumber(0, 2)], position, vel, 0, angle, particle.behavior.grow, 0.95f, 0f, 1f, 20,false,false);
        }
        public void addTinyLightningDoT(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            position = randomPos(position - new Vector2(10, 10), position + new Vector2(10, 10));
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(lightning[(int)RandomNumber(0, 2)], position, vel, RandomNumber(-0.2, 0.2), particle.behavior.grow, 0.95f, 0f, 1f, 15,true,false);
        }
        /// <summary>
        /// Spawns two bolt particles at one point with the same velocity, each picking its texture
        /// separately. The rotation passed is π minus the caller's rotation, so 0.5 becomes about
        /// 2.64.
        /// </summary>
        public void addLightning(Vector2 position, Vector2 velocity,float rotation)
        {
            if (deadParticles.Count > 1)
            {
                deadParticles.Dequeue().resetParticle(lightningBolt[(int)RandomNumber(0, 2)], position, velocity, MathHelper.ToRadians(180)-rotation, particle.behavior.none, particle.path.linear, 0.95f, 1f, 1f, 50,true);
                deadParticles.Dequeue().resetParticle(lightningBolt[(int)RandomNumber(0, 2)], position, velocity, MathHelper.ToRadians(180) - rotation, particle.behavior.none, particle.path.linear, 0.95f, 1f, 1f, 50, true);
            }
        }
        public void addLeaves(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(leaves[(int)RandomNumber(0, 2)], position, vel,RandomNumber(-0.2, 0.2), particle.behavior.none, 0.95f, 1f, 1f, 25, true,false);
        }
        public void addExplosion(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            // Uses the single explosion texture with rotation 0.
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(fireyExplosion, position, vel, 0, particle.behavior.grow, 0.95f, 0f, 2f, 30,true,true);
        }
        public void addFireBall(Vector2 position)
        {
            Vector2 vel = (randomPos(-Vector2.One, Vector2.One));
            if (deadParticles.Count > 0)
                deadParticles.Dequeue().resetParticle(fireBall[(int)RandomNumber(0, 2)], position, vel, RandomNumber(-0.2, 0.2), particle.behavior.shrink, 0.95f, 0.75f, 0f, 30,true,false);
        }
        /// <summary>
        /// Same rebuild as the constructor and reset. Because the pool is static, it clears
        /// particles for every manager instance.
        /// </summary>
        public void clearAll()
        {
            deadParticles.Clear();
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new particle(null, Vector2.Zero, Vector2.Zero, 0, particle.behavior.grow, 0, 0, 0, 0, false);
                deadParticles.Enqueue(particles[i]);
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Dead slots are skipped, so only particles handed out by an add method and not yet
            // expired advance.
            foreach (particle p in particles)
            {
                if (p.isAlive)
                {
                    p.update(gameTime);
                    // Expiry happens once lived catches up with life; for example, life 15 and
                    // lived 15 expires. The particle is flagged dead before it is queued, so the
                    // isAlive check above keeps it from being queued twice.
                    if (p.life <= p.lived)
                    {
                        p.isAlive = false;
                        deadParticles.Enqueue(p);
                    }
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // Every pool slot is passed to draw, alive or not, with Vector2.Zero and the shared
            // SpriteBatch.
            foreach (particle p in particles)
            {
                p.draw(Vector2.Zero,sb);
            }
            base.Draw(gameTime);
        }
        /// <summary>
        /// Adds one when the part left after truncation is at least 0.5, so 2.5 gives 3 and 2.4
        /// gives 2. The int cast truncates toward zero, so for negatives that part is negative and
        /// the truncated value is returned; for example, -1.7 gives -1.
        /// </summary>
        public static int roundUp(float input)
        {
            //method to round a float to the nearest integer, halves going up
            int integer;
            int temp = (int)(input);//convert to int as I needed it later
            if ((input - temp) >= 0.5f)
            {
                integer = 1 + (int)(input);
            }
            else
            {
                integer = (int)(input);
            }
            return integer;
        }
        /// <summary>
        /// Each axis is drawn on its own, so randomPos(-One, One) gives a point in the square from
        /// -1 up to just under 1 on both axes, not within a circle.
        /// </summary>
        public static Vector2 randomPos(Vector2 min, Vector2 max)
        {
            Vector2 returnValue = Vector2.Zero;
            returnValue.X = RandomNumber(min.X, max.X);
            returnValue.Y = RandomNumber(min.Y, max.Y);
            return returnValue;
        }
        /// <summary>
        /// Scales NextDouble, which lies in [0, 1), onto [min, max). For min -0.2 and max 0.2, a
        /// draw of 0.25 gives 0.4 * 0.25 - 0.2 = -0.1. If min exceeds max, the range runs the other
        /// way.
        /// </summary>
        public static float RandomNumber(double min, double max)
        {
            return (float)((max - min) * m_Rand.NextDouble() + min);
        }
    }
}
