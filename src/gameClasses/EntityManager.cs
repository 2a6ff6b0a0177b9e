/*
 * Static lists shared by the game code: every entity, the mages and the decals. reset clears all
 * three lists. Each addDecal overload wraps a texture, position, scale and optional angle into a
 * decal and appends it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace ArcaneBrawlers.gameClasses
{
    public class EntityManager
    {
        public static List<Entity> Entities = new List<Entity>();
        /// <summary>
        /// Decals are kept apart from Entities, so loops over Entities, such as the fireball
        /// splash, never reach them.
        /// </summary>
        public static List<Entity> decals = new List<Entity>();
        public static List<Mage> Mages = new List<Mage>();

        public static void reset()
        {
            Entities.Clear();
            Mages.Clear();
            decals.Clear();
        }

        public static void addDecal(Texture2D texture, Vector2 position, float scale)
        {
            decals.Add(new decal(texture, position, scale));
        }

        public static void addDecal(Texture2D texture, Vector2 position, float scale, float angle)
        {
            decals.Add(new decal(texture, position, scale, angle));
        }
    }
}
