/*
 * Plays a list of textures as a frame animation driven from outside: update stores the position,
 * angle and scale and steps the frame index, and the draw overloads render whichever frame is
 * current. Frames advance on a step counter rather than on elapsed time. A sprite either loops
 * back to its first frame or, in one-shot mode, stops on its last frame and sets finished. isDone
 * and reset let callers test for the end of a run and rewind it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers
{
    public class animatedSprite
    {
        private Vector2 positon;
        private float angle;
        private float scale;
        /// <summary>
        /// Number of counter steps between frame changes; update takes counter modulo this value,
        /// so it must not be zero.
        /// </summary>
        private int delay;
        private int counter = 0;
        private int currentFrame;
        /// <summary>
        /// When true, the animation stops on its last frame instead of wrapping to the first.
        /// </summary>
        private bool oneTimeDealio;

        public bool finished;


        private bool isPlaying;
        public bool playing
        {
            get { return isPlaying; }
            set { isPlaying = value; }
        }

        public List<Texture2D> frames = new List<Texture2D>();
        /// <summary>
        /// Make sure that all of the frames are exactly the same size, or this will look weird
        /// </summary>
        public animatedSprite(List<Texture2D> frames,int delay, string title)
        {
            this.frames = frames;
            this.delay = delay;
            this.title = title;
            positon = Vector2.Zero;
            angle = 0;
            scale = 1;
            currentFrame = 0;
            playing = true;
        }

        public animatedSprite( List<Texture2D> frames, int delay, string title,bool oneTimeDealio )
        {
            this.frames = frames;
            this.delay = delay;
            this.title = title;
            this.oneTimeDealio = oneTimeDealio;
            positon = Vector2.Zero;
            angle = 0;
            scale = 1;
            currentFrame = 0;
            playing = true;
        }

        private string titleText;
        public string title
        {
            get { return titleText; }
            set { titleText = value; }
        }

        public bool isDone()
        {
            // True once the last frame is showing or a one-shot run has finished.
            if (currentFrame < frames.Count - 1 && !finished)return false;
            return true;
        }

        public void reset()
        {
            // Rewinds only when the last frame has been reached; calls made mid-animation leave
            // the frame unchanged.
            if (currentFrame >= frames.Count - 1)
                currentFrame = 0;
        }

        public void setDelay(int milliSeconds)
        {
            delay = milliSeconds;
        }

        public void update(GameTime gt, Vector2 Position, float Angle, float scale )
        {
            positon = Position;
            angle = Angle;
            this.scale = scale;

            if (playing)
            {
                // counter rises by 2 per call and wraps to 0 after passing 100, so with delay 10
                // the frame changes every fifth call; because counter starts at 0, the very first
                // call already moves past frame 0.
                if (counter % delay == 0)
                    currentFrame++;

                if (currentFrame >= frames.Count)
                {
                    if (oneTimeDealio)
                    {
                        // Stepping back keeps the index on the last frame, and returning before
                        // counter advances means each later call repeats this step and the sprite
                        // stays there.
                        currentFrame--;
                        finished = true;
                        return;
                    }
                    else
                        currentFrame = 0;
                }

                counter++;
                counter++;
                if (counter > 100)
                    counter = 0;

            }//end playing
        }

        public void draw( SpriteBatch sb )
        {
            // The origin is the frame's centre, so positon is where the centre lands and the
            // rotation turns about it.
            sb.Draw(frames[currentFrame], positon, null,Color.White, angle, new Vector2(frames[currentFrame].Width, frames[currentFrame].Height) / 2, scale, SpriteEffects.None, 0); 

        }
        public void draw( SpriteBatch sb, Vector2 origin )
        {
            sb.Draw( frames[currentFrame], positon, null, Color.White, angle, origin, scale, SpriteEffects.None, 0 );
        }
        public void draw( SpriteBatch sb, Color c )
        {
            sb.Draw( frames[currentFrame], positon, null, c, angle, new Vector2( frames[currentFrame].Width, frames[currentFrame].Height ) / 2, scale, SpriteEffects.None, 0 );
        }

        public void draw(SpriteBatch sb, Vector2 Position, float scale, float angle)
        {
            // Draws at the given position, scale and angle and ignores the values stored by
            // update.
            sb.Draw( frames[currentFrame], Position, null, Color.White, angle, new Vector2( frames[currentFrame].Width, frames[currentFrame].Height ) / 2, scale, SpriteEffects.None, 0 );
        }
    }
}
