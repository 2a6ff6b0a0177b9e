using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace ArcaneBrawlers.gameClasses
{
    /// <summary>
    /// Effects are placed on entities when they are hit by another one of certain projectiles or spells.
    /// They add some depth to the spell choices made, and to the type of quick shield you use (elemental)
    /// </summary>
    public class Effect 
    {
        /// <summary>
        /// type: Used by spells to determine what to do with the provided amount.
        /// amount: Amount to use with certain effects.
        /// lifeTime and lifeSpan: Dictate how long the effect will be applied to the object.
        /// isApplied: Made sure of by EntityManager, allows Mages to only carry one effect of each type.
        ///           (prevents infinite stacking attempt.
        /// damage: Amouunt of damage to apply when applied.
        /// newVel: Applied by tidal wave to enact the "push" effect.
        /// 
        /// </summary>
        private EffectType type;
        /// <summary>
        /// What amount means depends on type: a speed factor, damage per tick, and so on.
        /// </summary>
        private float amount;
        /// <summary>
        /// Counts down from lifeSpan. lifeSpan keeps the starting value.
        /// </summary>
        private int lifeTime;
        private int lifeSpan;
        private bool isApplied;
        private float damage;
        /// <summary>
        /// Set only by the vector constructor. The float constructor leaves it zero, and the vector
        /// one leaves amount zero.
        /// </summary>
        private Vector2 newVel;
        public EffectType Type
        {
            get { return type; }
        }
        public float Amount
        {
            get { return amount; }
            set { amount = value; }
        }
        public int LifeTime
        {
            get { return lifeTime; }
            set { lifeTime = value; }
        }
        public int LifeSpan
        {
            get { return lifeSpan; }
            set { lifeSpan = value; }
        }
        public bool IsApplied
        {
            get { return isApplied; }
            set { isApplied = value; }
        }
        public float Damage
        {
            get { return damage; }
            set { damage = value; }
        }
        public Vector2 NewVel
        {
            get { return newVel; }
            set { newVel = value; }
        }

        /// <summary>
        /// Good base for constructor of effect, for those that have a time component and are not "pushes."
        /// </summary>
        /// <param name="damage">Amount of damage that it should be immediately applied to whoever gets hit.</param>
        /// <param name="t">The type of effect (how it should affect the player).</param>
        /// <param name="amount">The amount the effect should have (speed factor/damage factor).</param>
        /// <param name="lifeSpan">How long the effect should last.</param>
        public Effect(float damage, EffectType t, float amount, int lifeSpan)
        {
            // lifeTime and lifeSpan both start at lifeSpan, and isApplied starts false, so every
            // new effect is applied once by its holder.
            type = t;
            this.amount = amount;
            lifeTime = lifeSpan;
            this.lifeSpan = lifeSpan;
            this.damage = damage;
            isApplied = false;
        }

        /// <summary>
        /// Same as above, set here so that newVel is a vector.
        /// </summary>
        public Effect(float damage, EffectType t, Vector2 newVel, int lifeSpan)
        {
            type = t;
            this.newVel = newVel;
            lifeTime = lifeSpan;
            this.lifeSpan = lifeSpan;
            this.damage = damage;
            isApplied = false;
        }
    }
}
