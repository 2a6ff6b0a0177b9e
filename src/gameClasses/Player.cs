/*
 * An entity tied to a controller. The constructor sets the start position and the PlayerIndex and
 * passes the entity type to the base; the Index property can change the controller later.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers.menuClasses;
namespace ArcaneBrawlers.gameClasses
{
    public class Player : Entity
    {
        private PlayerIndex index;

        public PlayerIndex Index
        {
            get { return index; }
            set { index = value; }
        }

        public Player(PlayerIndex index, Vector2 position, EntityType t): base(t)
        {
            Position = position;
            this.index = index;
        }
    }
}
