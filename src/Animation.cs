/*
 * Cuts a sprite sheet into a list of source rectangles and steps through them over time, so one
 * frame of a texture from Globals.Textures is drawn at a time. The full constructor builds the
 * clips from a grid, and the parameterless one starts empty and is filled with add. update must
 * run with elapsed milliseconds, because active_clip only takes a clip when update moves to a new
 * frame.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace FUS2RTTM
{

    class Animation
    {
        /// <summary>
        /// Source rectangles in play order; frame_index indexes into this list.
        /// </summary>
        private List<Rectangle> clips = new List<Rectangle>();
        private string asset_name;
        private string animation_name;
        private bool b_loop = false;
        private double timestep = 50;
        private int frame_index = 0;
        private int startFrameIndex;
        public Rectangle active_clip;
        /// <summary>
        /// Milliseconds gathered since the last frame change. It is reset to 0 on each change, so
        /// leftover time is dropped.
        /// </summary>
        private double fdtime = 0;
        private bool done = false;
       
        public string assetName
        {
            get { return asset_name; }
            set { asset_name = value; }
        }

        public string animationName
        {
            get {return animation_name;}
            set { animation_name = value; }
        }

        public bool bLoop
        {
            get { return b_loop; }
            set { b_loop = value; }
        }


        /// <summary>
        /// Constructor to automate animation frame cycling
        /// </summary>
        /// <param name="frames">Frame count</param>
        /// <param name="startFrameIndex">Index of first frame of animation</param>
        /// <param name="clipWidth">Width of frame</param>
        /// <param name="clipHeight">Height of frame</param>
        public Animation(string assetName, int clipWidth, int clipHeight, string animationName, int frames, int startFrameIndex, bool loop = false, int timestep = 50)
        {
            asset_name = assetName;
            animation_name = animationName;
            this.b_loop = loop;
            this.timestep = timestep;
            int framesPerRow;
            int columnIndex;
            int rowIndex;
            
            Texture2D asset = Globals.Textures[asset_name];
            int height = asset.Height;
            int width = asset.Width;


            framesPerRow = width / clipWidth;
            

            // Frames are numbered left to right, then top to bottom. With a 512-wide sheet and
            // 128-wide clips, framesPerRow is 4, so index 6 is column 2, row 1, at X 256.
            for (int i = startFrameIndex; i < startFrameIndex + frames; i++)
            {
                Rectangle r = new Rectangle();
                columnIndex = i % framesPerRow;
                rowIndex = i / framesPerRow;
                r.X = clipWidth * columnIndex;
                r.Y = clipHeight * rowIndex;
                r.Width = clipWidth;
                r.Height = clipHeight;

                clips.Add(r);
            }

        }


        public Animation()
        {
            this.b_loop = false;
            this.timestep = 50;
            this.fdtime = 0;
            this.frame_index = 0;
            this.done = false;
        }

        public void add(Rectangle rect)
        {
            clips.Add(rect);
        }

        public void printClips()
        {
            for (int i = 0; i < this.clips.Count; i++)
            {
            }
        }

        public void update(double dt)
        {
            this.fdtime += dt;
            // The check is strict. With timestep 50 and 16 ms ticks the total goes 16, 32, 48, 64,
            // so the frame changes on the fourth tick.
            if (this.fdtime > this.timestep)
            {
                if (this.frame_index < this.clips.Count - 1 && !this.done)
                {
                    this.frame_index++;
                }

                else
                {
                    // At the last clip a looping animation wraps to clip 0. A non-looping one sets
                    // done and returns before active_clip changes, so it keeps showing the last
                    // clip on every later tick.
                    if (this.b_loop)
                    {
                        this.frame_index = 0;
                    }
                    else
                    {
                        this.done = true;
                        this.frame_index = 0;
                        this.fdtime = 0;
                        return;
                    }
                }

                active_clip = this.clips[frame_index];
                this.fdtime = 0;
            }
        }

        public void draw(Rectangle screen_location, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Globals.Textures[asset_name], screen_location, active_clip, Color.White);
        }
    }
}
