using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ArcaneBrawlers
{
    /// <summary>
    /// Plays sound effects by key; addTo needs content and sounds to be set first.
    /// </summary>
    class newSoundFX
    {
        static ContentManager content;
        static Dictionary<string, SoundEffect> sounds;

        public static void LoadContent(ContentManager c)
        {
            content = c;
            sounds = new Dictionary<string, SoundEffect>();
        }

        //give the sound a name (ex: "bolt") that you use to call it, and the path to it
        public static void addTo(string key, string path)
        {
            sounds.Add(key, content.Load<SoundEffect>(path));
        }

        public static void playSound(string name)
        {
            SoundEffect s;
            // An unknown name plays nothing and raises no error.
            if (sounds.TryGetValue(name, out s))
            {
                s.Play();
            }
        }

    }
}
