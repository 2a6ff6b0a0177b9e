/*
 * Moves a fireball along the direction of its rotation. It damages the first mage other than its
 * caster that it touches; otherwise it explodes for splash damage on nearby enemy mages. collide
 * applies a direct hit. explode splashes only once, and only when there was no direct hit; it then
 * stops the shot and leaves it alive for 750 ms without drawing it. Update moves the shot,
 * explodes it at the screen edge, counts down its life and ends it after a hit or when its life
 * runs out.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class FireBallProjectile : gameClasses.Projectile
    {

        float rotation;
        Texture2D texture;
        bool collided;
        int initDmg;
        EffectType type;
        float amount;
        int timeToApply;
        bool exploded = false;
        Vector2 origVel;
        EntityManager e;

        public bool Collided
        {
            get { return collided; }
        }

        /// <summary>
        /// The Velocity argument scales the up vector (0, -1) rotated by rotation, component by
        /// component. For rotation 0 and Velocity (5, 5) the shot moves (0, -5) per update. The
        /// radius is half the texture width.
        /// </summary>
        public FireBallProjectile(Mage o, Vector2 Position, Vector2 Velocity, float rotation, Texture2D texture, int lifeSpan, List<ElementType> e, int initDmg, EffectType t, float amount, int timeToApply, EntityManager e2)
        {
            owner = o;
            this.Position = Position;
            this.Velocity = Velocity;
            this.rotation = rotation;
            this.texture = texture;
            isAlive = true;
            radius = texture.Width / 2;
            lifeTime = lifeSpan;
            this.initDmg = initDmg;
            type = t;
            this.amount = amount;
            this.timeToApply = timeToApply;
            elements = e;
            exploded = false;
            Vector2 addXY = new Vector2(100, 100);
            Vector2 rotPoint = new Vector2(0.0f, -1.0f);
            Matrix rotMatrix = Matrix.CreateRotationZ(rotation);
            addXY = Vector2.Transform(rotPoint, rotMatrix);
            addXY *= Velocity;
            this.Velocity = addXY;
            // origVel keeps the launch velocity; Update restores it each frame until the fireball
            // has exploded.
            origVel = this.Velocity;

            this.e = e2;

        }

        public override void collide(Mage m)
        {
            // The caster is never hurt by its own direct hit, and an exploded fireball hits no
            // one directly.
            if (m != owner && !exploded)
            {
                m.addEffect(new Effect(initDmg, type, amount, timeToApply), elements,owner);
                collided = true;
                Game1.particleMan.addExplosion(Position);
                // Both this burst and the one in explode spawn four smoke, dirt and ember
                // particles plus four more embers, between two explosions.
                for (int i = 0; i < 4; i++)
                {
                    Game1.particleMan.addSmoke(Position);
                    Game1.particleMan.addDirt(Position);
                    Game1.particleMan.addEmber(Position);
                }
                for (int i = 0; i < 4; i++)
                {
                    Game1.particleMan.addEmber(Position);
                }
                Game1.particleMan.addExplosion(Position);
                soundFX.playCue("Fireball");
            }

        }

        public override void explode(EntityManager e)
        {
            base.explode(e);
            // Update restores origVel only while exploded is false, so the zero velocity set here
            // holds for the rest of the shot's life.
            Velocity = Vector2.Zero;
            // The collided check stops the splash from stacking on a direct hit; the exploded
            // check stops a second explosion, and an expired fireball no longer splashes.
            if (!exploded && !collided && isAlive)
            {
                foreach (Entity f in EntityManager.Entities)
                {
                    if (f.Type == EntityType.Mage)
                    {
                        Mage p = (Mage)f;
                        float dist = Vector2.Distance(Position, f.Position);
                        // Only mages within 200 units are hit. An owner with teamNum -1 hurts
                        // every mage in range; any other team number spares teammates.
                        if (dist < 200 && (owner.teamNum == -1 || owner.teamNum != p.teamNum))
                        {
                            if (p != owner)
                            {
                                // The splash uses a fixed 16 where collide passes initDmg, and no
                                // effect type or amount.
                                p.addEffect(new Effect(16, EffectType.None, 0, 100), elements, owner);
                                Game1.particleMan.addBloodSpurt(p.Position, p.Velocity, getAngle(p.Position, Position));
                                // random.Next(0, 2) picks puddle 0 or 1, because the upper bound
                                // is exclusive. The puddle is placed at the fireball's position,
                                // not the victim's.
                                EntityManager.addDecal(TextureLoader.bloodPuddles[random.Next(0, 2)], Position, 0.5f);
                            }
                        }
                    }
                }
                Game1.particleMan.addExplosion(Position);
                for (int i = 0; i < 4; i++)
                {
                    Game1.particleMan.addSmoke(Position);
                    Game1.particleMan.addDirt(Position);
                    Game1.particleMan.addEmber(Position);
                }
                for (int i = 0; i < 4; i++)
                {
                    Game1.particleMan.addEmber(Position);
                }
                Game1.particleMan.addExplosion(Position);

                soundFX.playCue("Fireball");
            }
            // Every call resets the remaining life to 750 ms, which Update then counts down.
            lifeTime = 750;
            exploded = true;
        }

        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            Position += Velocity;
            // The fireball explodes and ends at once when its whole circle has left the 1280 by
            // 720 screen. isAlive is still true when explode runs, so the splash can still happen.
            if (Position.X + radius < 0 || Position.X - radius > 1280 || Position.Y + radius < 0 || Position.Y - radius > 720)
            {
                explode(e);
                Game1.particleMan.addExplosion(Position);
                isAlive = false;
            }
            if (!exploded)
                Velocity = origVel;
            lifeTime -= gameTime.ElapsedGameTime.Milliseconds;
            // Trail particles spawn only on frames where the remaining life in milliseconds is
            // even.
            if (lifeTime % 2 == 0)
            {
                if (!exploded)
                    Game1.particleMan.addFireBall(Position);
            }
            // A direct hit ends the fireball on the next Update after collide.
            if (collided || lifeTime < 0)
                isAlive = false;
        }

        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            // After exploding, the sprite is no longer drawn and only particles show. Before that
            // it is drawn centred on Position and turned by rotation.
            if(!exploded)
            sb.Draw(texture, Position, null, Color.White, rotation, new Vector2(texture.Width / 2, texture.Height / 2), 1.0f, SpriteEffects.None, 1);
        }


    }
}
