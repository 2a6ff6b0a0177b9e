/*
 * Base class for projectile entities: it holds the element list, owning mage, radius, lifetime and
 * a random generator, and leaves collide and explode as empty hooks for subclasses to override.
 * Radius is read-only, while elements and Owner are read-write views of the protected fields.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ArcaneBrawlers.gameClasses
{
    public class Projectile : Entity
    {
        protected List<ElementType> Elements;
        protected Mage owner;
        protected float radius;
        protected int lifeTime;
        protected Random random;

        // Empty collide method for child projectiles to implement
        public virtual void collide( Mage m )
        {

        }

        // Property for radius
        public virtual float Radius
        {
            get { return radius; }
        }

        /// <summary>
        /// Returns and replaces the same list held in Elements, so assigning it swaps the whole
        /// list.
        /// </summary>
        public List<ElementType> elements
        {
            get { return Elements; }
            set { Elements = value; }
        }

        public Mage Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public Projectile() : base(EntityType.Projectile)
        {
            // Each projectile creates its own Random here for subclasses to draw values from.
            random = new Random();
        }

        // Virtual method for exploding spell
        public virtual void explode( EntityManager e )
        {

        }
    }
}
