/*
 * Lists the categories of game entity: mages, projectiles, objects and decals.
 */
using System;

namespace ArcaneBrawlers.gameClasses
{
    public enum EntityType
    {
        Mage,
        Projectile,
        Object,
        Decal,
    }
}
