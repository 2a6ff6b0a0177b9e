/*
 * Base for objects in the game world. It holds position, velocity, a type tag and an alive flag,
 * and offers empty Update, HandleInput and Draw hooks for subclasses to override. Each entity
 * creates its own Random instance.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;




namespace ArcaneBrawlers.gameClasses
{
    public class Entity
    {
        private Vector2 position;
        private Vector2 velocity;
        private EntityType type;
        /// <summary>
        /// rand is a random number generator
        /// </summary>
        protected Random rand;
        public bool isAlive;

        public Vector2 Position { get => position; set => position = value; }
        public Vector2 Velocity { get => velocity; set => velocity = value; }

        public Entity(EntityType t)
        {
            type = t;
            rand = new Random();
        }

        public virtual void Update(GameTime gameTime, List<Entity> entities)
        {

        }
        public virtual void HandleInput(InputState input, GameTime gameTime)
        {

        }

        public virtual void Draw(GameTime gameTime, SpriteBatch sb)
        {

        }

        public EntityType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Returns the direction from p1 to p2 in radians, in the range -π to π via Math.Atan2; for
        /// example, (0, 0) to (0, 1) gives π/2.
        /// </summary>
        public float getAngle(Vector2 p1, Vector2 p2)
        {
            return (float)(Math.Atan2(p2.Y - p1.Y, p2.X - p1.X));
        }
    }
}
