using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    /// <summary>
    /// A volcano that plays its animation once, then slows nearby enemies and scatters lava pools,
    /// and lingers until its lifetime runs out.
    /// </summary>
    public class EruptionEntity : Entity
    {
        private int lifeTime;
        private EntityManager e;
        private Mage owner;
        private int numOfLavaPools;
        private bool exploded;
        private System.Random m_Rand = new System.Random();
        public List<ElementType> elementList;
        private animatedSprite volcanoFrames;
        private TextureLoader t;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="o">Mage that owns this eruption</param>
        /// <param name="lifeTime">Duration in milliseconds of this eruption</param>
        /// <param name="pos">Where this eruption will appear</param>
        /// <param name="e">EntityManager to add new Lava Pools</param>
        /// <param name="t">A TextureLoader</param>
        public EruptionEntity(Mage o, int lifeTime, Vector2 pos, EntityManager e, TextureLoader t)
            : base(EntityType.Object)
        {
            isAlive = true;
            Position = pos;
            this.lifeTime = lifeTime;
            this.t = t;
            this.e = e;
            owner = o;
            elementList = new List<ElementType>();
            elementList.Add(ElementType.Earth);
            elementList.Add(ElementType.Fire);
            exploded = false;
            volcanoFrames = new animatedSprite(TextureLoader.LavaFrames, 20, "volcano", true);
        }

        /// <summary>
        /// Updates this class.
        /// </summary>
        /// <param name="gameTime">A Gametime object </param>
        /// <param name="entities">The entities in the world</param>
        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            // pick how many lava pools to spawn
            if (numOfLavaPools == 0)
                numOfLavaPools = m_Rand.Next(4, 7);

            // advance the volcano animation
            volcanoFrames.update(gameTime, Position, 0, 1);

            // explosion over
            if (volcanoFrames.finished)
            {
                // adds a snareeffect to nearby stuff
                if (!exploded)
                {
                    // Runs once, on the first update after the animation finishes; exploded stops
                    // it repeating.
                    foreach (Entity x in EntityManager.Entities)
                    {
                        if (x.Type == EntityType.Mage)
                        {
                            float range = Vector2.Distance(Position, x.Position);
                            Mage xM = (Mage)x;
                            // Enemies within 250 pixels get a 2000 ms slow. Teams match the
                            // flamethrower: team -1 means everyone is an enemy, and the owner is
                            // always left out.
                            if (range < 250 && (owner.teamNum == -1 || owner.teamNum != xM.teamNum) && xM != owner)
                            {
                                xM.addEffect(new Effect(13, EffectType.Slow, 5, 2000), elementList, owner);
                            }
                        }
                    }

                    // adds new lava pools
                    for (int i = 0; i < numOfLavaPools; i++)
                    {
                        // Each pool starts at the volcano and is sent to a random point in a 400
                        // by 400 square centred on it, for example up to 200 pixels each way on
                        // both axes. Each pool lasts 3000 ms.
                        LavaPool y = new LavaPool(owner, 3000, Position, randomPos(Position - new Vector2(200, 200), Position + new Vector2(200, 200)), e, t);
                        EntityManager.Entities.Add(y);
                    }
                    exploded = true;
                }

                // go away if lifeTime is over
                lifeTime -= gameTime.ElapsedGameTime.Milliseconds;
                if (lifeTime < 0)
                    isAlive = false;
            }
        }


        /// <summary>
        /// Function to create a random position.
        /// </summary>
        /// <param name="min">Lowest value possible</param>
        /// <param name="max">Highest value possible</param>
        /// <returns>New position inside the min->max range</returns>
        public Vector2 randomPos(Vector2 min, Vector2 max)
        {
            Vector2 random = Vector2.Zero;
            random.X = RandomNumber(min.X, max.X);
            random.Y = RandomNumber(min.Y, max.Y);
            return random;
        }

        /// <summary>
        /// Returns a randomly generated number from a max to a min
        /// </summary>
        /// <param name="min">Lowest number allowed</param>
        /// <param name="max">Highest number allowed</param>
        /// <returns>A random float number from within the range</returns>
        public float RandomNumber(double min, double max)
        {
            // Uniform in [min, max), since NextDouble is in [0, 1).
            return (float)((max - min) * m_Rand.NextDouble() + min);
        }

        /// <summary>
        /// Draws the class
        /// </summary>
        /// <param name="gameTime">GameTime object</param>
        /// <param name="sb">Spritebatch to use to draw</param>
        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            base.Draw(gameTime, sb);
            volcanoFrames.draw(sb, Position, .075f, 0.0f);
        }
    }
}
