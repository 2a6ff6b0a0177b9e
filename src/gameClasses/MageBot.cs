/*
 * Drives a computer-controlled mage on top of the base Mage update. Each Update first dodges and
 * shields against nearby projectiles owned by others. It then either picks a behavior (Restore,
 * then Harrass, then GoForKill, then Flee, taking the first whose goodToGo holds) or advances the
 * current one. It swaps between Harrass and GoForKill by health and drops dead behaviors. The
 * public helpers for aiming, firing, moving, healing and choosing points scale steering by
 * movementMod, which is set from the difficulty. Firing calls pass the gametime field stored at
 * the end of Update, not the GameTime of the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers.gameClasses.AiBehaviors;
using ArcaneBrawlers.menuClasses;

namespace ArcaneBrawlers.gameClasses
{
    public class MageBot : Mage
    {
        /// <summary>
        /// Value put into sheildWait when a threatening projectile is found, just before the shield
        /// checks run.
        /// </summary>
        private const float sheildDelay = 15.0f;
        /// <summary>
        /// Despite the name, Update uses it as a health threshold: a weakest mage under 30 health
        /// can trigger GoForKill.
        /// </summary>
        private const float targetChangeDelay = 30f;

        /// <summary>
        /// Set once selectElement has run, so attack invokes it at most once per bot.
        /// </summary>
        private bool started = false;
        /// <summary>
        /// Calls to attack left before selectElement may be invoked; counts down from 20 and then
        /// stays at zero.
        /// </summary>
        private int elementCountDown = 20;
        private float sheildWait = 0;
        private float targetChangeWait = 0;
        /// <summary>
        /// Scale for steering pushes and the size of aim jitter; stays 0 if the difficulty matches
        /// no case.
        /// </summary>
        private float movementMod = 0;

        public Mage attacker = null;
        public SinglePlayerDifficulty difficulty;
        /// <summary>
        /// Stamped by avoidProjectile; Update forgets the attacker once this is more than 2000 ms
        /// old.
        /// </summary>
        public long lastAttacked = 0; //ms
        public AiBehaviors.Behavior behavior = null;
        /// <summary>
        /// Keeps avoidProjectile to one shield attempt per frame; Update clears it at the start of
        /// each live frame.
        /// </summary>
        public bool sheildedThisFrame = false;

        /// <summary>
        /// Cooldowns for heal and cureConditions; each call made while cooling lowers them by 0.25.
        /// </summary>
        private float healCool, ccCool;
        /// <summary>
        /// Effect count recorded by cureConditions; isAfflicted rescans effects only when the
        /// current count differs from it.
        /// </summary>
        private int effectCount = 0;

        /// <summary>
        /// GameTime kept from the last Update that reached the end of the live branch; fire calls
        /// and avoidProjectile read it.
        /// </summary>
        GameTime gametime;


        /// <summary>
        /// Easy gives movementMod 0.4, Medium 0.85 and Hard 1.23. Aim jitter is rand.NextDouble()
        /// times (1 - movementMod), so Easy adds up to 0.6 rad, Medium up to 0.15 rad, and Hard
        /// subtracts up to 0.23 rad.
        /// </summary>
        public MageBot(Vector2 position, PlayerIndex playerIndex, SinglePlayerDifficulty difficulty)
            : base(position, playerIndex)
        {
            switch (difficulty)
            {
                case SinglePlayerDifficulty.Easy:
                    this.movementMod = .4f;
                    break;
                case SinglePlayerDifficulty.Medium:
                    this.movementMod = .85f;
                    break;
                case SinglePlayerDifficulty.Hard:
                    this.movementMod = 1.23f;
                    break;
            }
            healCool = ccCool = 0;
            this.attacker = null;
            sheildWait = 200f;
            this.difficulty = difficulty;
            this.behavior = null;
        }

        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            base.Update(gameTime, entities);
            if (!dying)
            {
                sheildedThisFrame = false;
                // Only projectiles whose owner is not this bot are collected, and only these are
                // dodged or shielded against.
                List<Projectile> ep = new List<Projectile>();
                Mage temp = null; //temporary placements

                foreach (Entity e in entities)
                {
                    if (e is Mage)
                        temp = (Mage)e;
                    else if (e is Projectile)
                    {
                        if (((Projectile)e).Owner != this)
                            ep.Add((Projectile)e);
                    }
                }

                this.avoidProjectile(ep, gameTime);

                // A newly chosen behavior is not updated until the next frame; Flee is taken
                // without a goodToGo check.
                if (behavior == null)
                {
                    behavior = new Restore(this, findClosest(entities));
                    if (!behavior.goodToGo())
                        behavior = new Harrass(this, findClosest(entities));
                    if (!behavior.goodToGo())
                        behavior = new GoForKill(this, findWeakest(entities));
                    if (!behavior.goodToGo())
                        behavior = new Flee(this);
                }
                else
                    behavior.update(gameTime);

                //if i'm harrassing someone, see if i should go for the kill
                if (behavior is Harrass)
                {
                    Mage weak = findWeakest(entities);
                    // With targetChangeDelay at 30, a weakest mage under 30 health turns
                    // harassment into GoForKill, but only while this bot is above 50 health.
                    if (weak != null && weak.Health < targetChangeDelay)
                        if (Health > 50)//and I'm not in terrible shape
                        {
                            //I like these odds, go for kill!
                            behavior = new GoForKill(this, weak);
                        }
                }
                //I don't like this odds, run
                if(behavior is GoForKill)
                {
                    GoForKill me = (GoForKill)behavior;
                    // Abandons the kill when the target is null or this bot's own health is under
                    // 40.
                    if (me.target == null || Health < 40)
                        behavior.kill();
                }

                // A dead behavior gets its parting call, then is cleared so a new one is chosen
                // on the next frame.
                if (behavior.dead())
                {
                    behavior.onBehaviorKill();
                    behavior = null;
                }

                //forget the attacker once the last shot is more than two seconds old
                if (lastAttacked + 2000 < gameTime.TotalGameTime.TotalMilliseconds && this.attacker != null)
                    this.attacker = null;

                Mage target = findClosest(entities);
                if (target != null)
                {
                    // Any other mage within 200 units pushes this bot away by one unit of velocity
                    // per frame, not scaled by movementMod.
                    if (Vector2.Distance(target.Position, this.Position) < 200f)
                    {
                        Velocity += Vector2.Normalize(this.Position - target.Position);
                    }
                }
                gametime = gameTime;
                // Damps velocity each frame; with no new input, ten frames leave 0.9^10, about
                // 35%, of it.
                Velocity *= .9f;
            }
            else
                this.Velocity = Vector2.Zero;
        }

        //searches for the closest player, and then shoots at it
        private void aggression(List<Entity> entities, GameTime gameTime)
        {
            if (this.attacker == null)
            {
                //closest player
                attack(findClosest(entities), false, -5, ElementType.None, gameTime);
            }
            else
            {
                //targeted player
                attack(attacker, true, -5, ElementType.None, gameTime);
                // Dropping a dead attacker makes the next call fall back to the closest mage.
                if (this.attacker.Health <= 0)
                    this.attacker = null;
            }
        }

        //Shoot at a target as you run away 
        public void shootAt(Mage target, GameTime gameTime)
        {
            float angle;
            if (target != null)
            {
                // atan2 of self minus target gives the direction from the target toward this bot,
                // plus the difficulty jitter; Rotation is then that angle minus π/2.
                angle = (float)(Math.Atan2(this.Position.Y - target.Position.Y, this.Position.X - target.Position.X) + (rand.NextDouble() * (1 - movementMod)));
                if (Vector2.Distance(target.Position, this.Position) < 300f)
                {
                    // Fires only when the millisecond part (0–999) of total game time is a
                    // multiple of 15, so shots fall on scattered frames rather than every frame.
                    if (gameTime.TotalGameTime.Milliseconds % 15 == 0)
                        fire(-5, gametime);
                }
                Rotation = (angle - (MathHelper.Pi / 2));
            }
        }

        //Shoots at the target, with a fireInterval between shots, using the given element
        //circles the target if circle is true
        public void attack(Mage target, bool circle, int fireInt, ElementType currentElement, GameTime gameTime)
        {
            float angle;
            if (target != null)
            {
                angle = (float)(Math.Atan2(this.Position.Y - target.Position.Y, this.Position.X - target.Position.X) + (rand.NextDouble() * (1 - movementMod)));


                Vector2 tempVelo = Vector2.Zero;
                // Beyond 300 units, cos and sin of angle - π point from this bot toward the
                // target, so one unscaled unit of velocity is added toward it.
                if (Vector2.Distance(target.Position, this.Position) > 300f)
                {
                    //move towards the player
                    tempVelo = new Vector2((float)Math.Cos(angle - MathHelper.Pi), (float)Math.Sin(angle - MathHelper.Pi));
                    Velocity += tempVelo;
                }
                else
                {
                    //move randomly
                    tempVelo = new Vector2((float)(rand.NextDouble() * 2) - 1, (float)(rand.NextDouble() * 2) - 1) * 1;
                    if (circle)
                        tempVelo += new Vector2((float)Math.Cos(angle - (MathHelper.Pi / 2)), (float)Math.Sin(angle - (MathHelper.Pi / 2)));
                    // After twenty attack calls, the first call made in range asks the behavior to
                    // select an element.
                    if (elementCountDown <= 0 && !started)
                    {
                        behavior.selectElement(gameTime);
                        started = true;
                    }
                    // Firing frames are those whose millisecond part is a multiple of 21. Each one
                    // spends 5 of currentElement's mana, so Fire takes fMana from 80 to 75; None
                    // spends nothing.
                    if (gameTime.TotalGameTime.Milliseconds % 21 == 0)
                    {
                        switch (currentElement) //reduces mana for firing
                        {
                            case ElementType.Air:
                                aMana -= 5;
                                break;
                            case ElementType.Earth:
                                eMana -= 5;
                                break;
                            case ElementType.Fire:
                                fMana -= 5;
                                break;
                            case ElementType.Water:
                                wMana -= 5;
                                break;
                        }
                        fire(fireInt, gametime);
                    }
                    Velocity += tempVelo * movementMod;
                }
                // The countdown runs on every call that has a target, whether in range or out of
                // it.
                if (elementCountDown > 0)
                    elementCountDown--;

                Rotation = (angle - (MathHelper.Pi / 2));
            }
        }

        //returns a random element
        public ElementType randomElement()
        {
            // Four equal quarters of [0,1] map to Air, Earth, Fire, Water; an element is only
            // returned if its mana is above 75, otherwise it draws again. With no element above
            // 75 there is nothing to draw, so no element is returned.
            if (aMana <= 75 && eMana <= 75 && fMana <= 75 && wMana <= 75)
                return ElementType.None;
            // Uses GamePlayScreen.rand, not the inherited rand. Each draw lands in a given quarter
            // with chance 1/4, so with only wMana above 75 it needs four recursive draws on
            // average.
            double randElement = GamePlayScreen.rand.NextDouble();

            if (randElement <= .25)
                if (aMana > 75)
                    return ElementType.Air;
                else
                    return randomElement(); //rinse.. and repeat
            else if (randElement > .25 && randElement <= .5)
                if (eMana > 75)
                    return ElementType.Earth;
                else
                    return randomElement();
            else if (randElement > .5 && randElement <= .75)
                if (fMana > 75)
                    return ElementType.Fire;
                else
                    return randomElement();
            else
                if (wMana > 75)
                    return ElementType.Water;
                else
                    return randomElement();
        }

        //returns true when it has arrvied at its destination
        public bool moveTo(Vector2 location)
        {
            // A unit step toward location, scaled by movementMod, is added even on the call that
            // reports arrival.
            Vector2 directions = new Vector2(location.X - Position.X, location.Y - Position.Y);
            directions.Normalize();
            Velocity += directions * movementMod;
            // Arrival means within 500 units: at 600 units this returns false, at 450 it returns
            // true.
            if (Vector2.Distance(location, Position) <= 500f)
                return true;
            return false;
        }

        //walks with the current pos and rotation
        public void walk()
        {
            // Pushes along Rotation itself, with no π/2 offset.
            Velocity += new Vector2((float)Math.Cos(this.Rotation), (float)Math.Sin(this.Rotation)) * movementMod;
        }

        //returns true if the mage had conditions that need to be removed
        public bool isAfflicted()
        {
            int currentAmt = Effects.Count;
            int dots = 0;
            int cc = 0; //crowd control

            // Effects are rescanned only when their count differs from effectCount, so after a
            // cure this returns false until an effect is added or removed.
            if (currentAmt != effectCount)
            {
                //look at a list of conditions i'm afflicted with
                foreach (Effect cond in Effects)
                {
                    // Damaging DoTs, LightningDoT and None count as damage; KnockBack, Stun, Slow
                    // and a DoT with non-negative Amount count as crowd control.
                    if ((cond.Type == EffectType.DoT && cond.Amount < 0) || 
                        cond.Type == EffectType.LightningDoT || cond.Type == EffectType.None)
                        dots++;
                    else
                        cc++; //push back would be a knockback
                }

                // Only crowd control makes this true: Slow plus a negative DoT gives true, while
                // two negative DoTs give false.
                if (cc > 0)
                    return true;
            }
            return false;
        }

        //use for cc heal, to cure crippling conditions
        public void cureConditions()
        {
            // Casts Water then Earth at 20 mana each through fire(0, ...); after a cast, 200 calls
            // at 0.25 each pass before ccCool reaches zero again.
            if(ccCool <= 0)//stop casting em all the time
            {
                addElement(ElementType.Water);
                wMana -= 20;
                addElement(ElementType.Earth);
                eMana -= 20;
                fire(0, gametime);
                ccCool = 50;
            }
            else
                ccCool -= .25f;
            // Recorded on every call, cast or not, so isAfflicted waits for the effect list to
            // change.
            effectCount = Effects.Count(); //clear elements after firing
            clearElements();
        }

        //use for when we're goign low health
        public void heal()
        {
            // Same pattern as cureConditions but Earth before Water, with a 35 cooldown, which is
            // 140 calls; it does not touch effectCount.
            if (healCool <= 0)//stop casting em all the time
            {
                addElement(ElementType.Earth);
                eMana -= 20;
                addElement(ElementType.Water);
                wMana -= 20;
                fire(0, gametime);
                healCool = 35;
            }
            else
                healCool -= .25f;

            clearElements();
        }

        //returns a point that is relatively away from our aggressor
        public Vector2 evadePoint(Mage aggressor)
        {
            float mrng = 400.0f;
            // Point 400 units from this bot, directly away from the aggressor.
            Vector2 temp = Position - aggressor.Position;
            temp.Normalize();
            temp *= mrng;
            temp += Position;

            // Points past an edge are mirrored back: with width 1280, X = 1400 becomes 1160, and X
            // = -50 becomes 50.
            if (temp.X > GameStateManager.width)
                temp.X = GameStateManager.width - temp.X + GameStateManager.width;
            if (temp.X < 0)
                temp.X = -temp.X;
            if (temp.Y > GameStateManager.height)
                temp.Y = GameStateManager.height - temp.Y + GameStateManager.height;
            if (temp.Y < 0)
                temp.Y = -temp.Y;
            return temp;
        }

        //returns the closest player to the Mage in the entity list.
        public Mage findClosest(List<Entity> ents)
        {
            // Skips itself and non-mage entities; returns null when no other mage exists and keeps
            // the first of equally close mages.
            Mage closest = null;
            float minDist = float.PositiveInfinity;

            foreach (Entity e in ents)
            {
                if (e != this)
                {
                    if (e is Mage)
                    {
                        float dist = Vector2.Distance(e.Position, this.Position);
                        if (dist < minDist)
                        {
                            closest = (Mage)e;
                            minDist = dist;
                        }
                    }
                }
            }
            return closest;
        }

        //finds the mage with the lowest health in the entity list.
        private Mage findWeakest(List<Entity> ents)
        {
            Mage weakest = null;
            // Starting at 100 with a strict comparison means a mage at 100 health or more is never
            // picked; if every other mage is at 100 or more this returns null.
            float heal = 100;

            foreach (Entity e in ents)
            {
                if (e != this)
                {
                    if (e is Mage)
                    {
                        if (((Mage)e).Health < heal)
                        {
                            weakest = (Mage)e;
                            heal = ((Mage)e).Health;
                        }
                    }
                }
            }
            return weakest;
        }

        //returns a random point someplace in the world
        public Vector2 randomPoint()
        {
            // Random.Next excludes its upper bound, so X falls in [25, width - 40) and Y in [25,
            // height - 25).
            return new Vector2(rand.Next(25, GameStateManager.width - 40), rand.Next(25, GameStateManager.height - 25));
        }

        //returns a random point in the world that is atleast 300 units away from the input Vector2
        public Vector2 randomPoint(Vector2 avoid)
        {
            Vector2 randomPoint = new Vector2(rand.Next(25, GameStateManager.width - 40), rand.Next(25, GameStateManager.height - 25));

            // Redraws with no cap on attempts until the point is at least 300 units from avoid.
            while (Vector2.Distance(randomPoint, avoid) < 300f)
            {
                randomPoint = new Vector2(rand.Next(25, GameStateManager.width - 40), rand.Next(25, GameStateManager.height - 25));
            }
            return randomPoint;
        }

        private bool onScreen(Vector2 point)
        {
            // Strict comparisons exclude points lying exactly on an edge.
            return (point.X > 0 && point.X < GameStateManager.width && point.Y > 0 && point.Y < GameStateManager.height);
        }

        //determines if a projectile is near it and alters it's velocity
        private void avoidProjectile(List<Projectile> projectiles, GameTime gameTime)
        {
            Vector2 persuade = Vector2.Zero;

            foreach (Projectile p in projectiles)
            {
                float dist = Vector2.Distance(p.Position, this.Position);
                // Reacts only to projectiles within 150 units, and only while this bot's health is
                // under 60.
                if (dist < 150f && this.Health < 60f)
                {
                    //computer is afraid
                    persuade += (new Vector2(this.Position.X - p.Position.X, this.Position.Y - p.Position.Y) * 1.25f);

                    //find out where the attack is coming from
                    attacker = p.Owner;
                    // Read from the gametime field of the previous Update; Update compares it to
                    // the current time to forget the attacker after 2000 ms.
                    lastAttacked = (long)gametime.TotalGameTime.TotalMilliseconds;

                    sheildWait = sheildDelay;

                    //reset
                    ShieldElement = ElementType.None;
                    shieldColor = Color.White;
                    IsShielded = false;

                    if (sheildWait != 0)
                    {
                        if (!sheildedThisFrame)
                        {
                            sheildWait -= .5f;
                            // The shield takes the projectile's first element. A projectile with
                            // no element needs more than 20 of every mana for a white shield; Air,
                            // Earth, Fire and Water need that element's mana and show yellow,
                            // green, red and blue. Mana is only checked here, never spent.
                            if (p.elements.Count > 0)
                                shieldElement = p.elements[0];

                            //try to sheild using an element we have
                            if (shieldElement == ElementType.None && fMana > 20 && eMana > 20 && wMana > 20 && aMana > 20)
                            {
                                shieldColor = Color.White;
                                sheildedThisFrame = true;
                                IsShielded = true;
                            }
                            else if (shieldElement == ElementType.Air && aMana > 20)
                            {
                                shieldColor = Color.Yellow;
                                sheildedThisFrame = true;
                                IsShielded = true;
                                if (shieldElement != ElementType.Air)
                                    shieldColor = Color.White;
                            }
                            else if (shieldElement == ElementType.Earth && eMana > 20)
                            {
                                shieldColor = Color.Green;
                                sheildedThisFrame = true;
                                IsShielded = true;
                                if (shieldElement != ElementType.Earth)
                                    shieldColor = Color.White;
                            }
                            else if (shieldElement == ElementType.Fire && fMana > 20)
                            {
                                shieldColor = Color.Red;
                                sheildedThisFrame = true;
                                IsShielded = true;
                                if (shieldElement != ElementType.Fire)
                                    shieldColor = Color.White;
                            }
                            else if (shieldElement == ElementType.Water && wMana > 20)
                            {
                                shieldColor = Color.Blue;
                                sheildedThisFrame = true;
                                IsShielded = true;
                                if (shieldElement != ElementType.Water)
                                    shieldColor = Color.White;
                            }
                        }
                        sheildWait = 100;
                    }
                    else
                    {
                        sheildedThisFrame = false;
                        shieldColor = Color.White;
                        IsShielded = false;
                    }
                }
                
            }
            // The summed push is normalized, so the dodge adds exactly movementMod of speed
            // however many projectiles are near.
            if (persuade != Vector2.Zero)
            {
                persuade.Normalize();
                Velocity += persuade * movementMod;
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.Draw(gameTime, spriteBatch);
        }
    }

}
