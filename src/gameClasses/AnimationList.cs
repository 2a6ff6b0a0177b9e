/*
 * Holds a set of animated sprites and passes update, draw, delay and completion calls only to
 * sprites whose title matches the active title. activate sets that title and resets the matching
 * sprites so they restart. Until activate is called, the active title is empty, so only sprites
 * titled with an empty string respond.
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

namespace ArcaneBrawlers.gameClasses
{
    //The animation list is used mostly just for the Mages, to animate them.
    //It keeps track of which animation is "on" and plays it. When the animation is complete starts off at frame 1.
    class AnimationList 
    {
        private String active;
        private List<animatedSprite> animations = new List<animatedSprite>(); 

        public AnimationList()
        {
            active = "";
        }

        public void add(animatedSprite AnimatedSprite)
        {
            animations.Add(AnimatedSprite);
        }

        public void update(GameTime gt, Vector2 position, float angle, float scale)
        {
            foreach (animatedSprite AnimatedSprite in animations)
            {
                // Several sprites may share a title, and every matching one is updated, not only
                // the first.
                if (AnimatedSprite.title == active)
                    AnimatedSprite.update(gt, position, angle, scale);
            }
        }

        public void activate(String title)
        {
            // Activating the title that is already active still resets it, which restarts the
            // animation.
            active = title;

            for (int i = 0; i != animations.Count; i++)
                if (animations[i].title == active)
                    animations[i].reset();
        }

        public void setDelay(int milliseconds)
        {
            for (int i = 0; i != animations.Count; i++)
                if (animations[i].title == active)
                    animations[i].setDelay(milliseconds);
        }

        /// <summary>
        /// Reports completion from the first sprite with the active title only. It returns false
        /// when no sprite matches, for example before any activate call.
        /// </summary>
        public bool isDone()
        {
            for (int i = 0; i != animations.Count; i++)
                if (animations[i].title == active)
                    return animations[i].isDone();

            return false;
        }

        public void draw(SpriteBatch sb)
        {
            foreach (animatedSprite AnimatedSprite in animations)
            {
                if (AnimatedSprite.title == active)
                    AnimatedSprite.draw(sb);
            }
        }

        public void draw(SpriteBatch sb, Color c)
        {
            foreach (animatedSprite AnimatedSprite in animations)
            {
                if (AnimatedSprite.title == active)
                    AnimatedSprite.draw(sb, c);
            }
        }
    }
}
