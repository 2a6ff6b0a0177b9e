/*
 * Pairs a song title with the sound-bank cue fetched under that same name.
 */
using Microsoft.Xna.Framework.Audio;

namespace ArcaneBrawlers
{
    public class BattleSong
    {
        public string title;
        public Cue song;

        public BattleSong(string title, SoundBank sb)
        {
            this.title = title;
            song = sb.GetCue(title);
        }
    }
}
