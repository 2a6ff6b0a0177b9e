/*
 * Static wrapper around an XACT audio engine, wave bank and sound bank loaded from the content
 * sound folder. init must run once before anything else. It loads the banks, fetches the
 * long-lived cues for the menu, end and spell loops, and builds four battle songs. update copies
 * the 0 to 100 volume settings into the engine's global variables and must be called each frame.
 * Each looping cue has a play method that resumes it if paused and starts it if stopped or
 * prepared, and a stop method that pauses it so play can resume it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers.menuClasses;


namespace ArcaneBrawlers
{
    class soundFX
    {
        // Audio Banks
        private static AudioEngine audio;
        private static WaveBank waves;
        private static SoundBank sound;

        public static BattleSong activeSong;
        public static List<BattleSong> battleSongs;
        public static Cue menuMusic;
        public static Cue endMusic;

        /// <summary>
        /// These cues are fetched once and kept for the whole game. An XACT cue can be played only
        /// once, which is why the stop methods below pause rather than stop.
        /// </summary>
        public static Cue flameThrowerCue;
        public static Cue BlizzardCue;
        public static Cue RingOfFireCue;
        public static Cue PoisonCue;

        public static Cue ChainLightningCue;
        public static Cue lightningCloud;
        public static Cue firetrailCue;
        private static Random rand = new Random();


        public static void init(string rootDir)
        {
            audio = new AudioEngine(rootDir + "/sound/ab.xgs");
            // The wave bank is never read again, but it must be loaded for the sound bank's cues
            // to find their audio.
            waves = new WaveBank(audio, rootDir + "/sound/Wave Bank.xwb");
            sound = new SoundBank(audio, rootDir + "/sound/Sound Bank.xsb");
            menuMusic =  sound.GetCue("intro");
            endMusic = sound.GetCue("musicEnd");
            flameThrowerCue = sound.GetCue("flamethrower");
            BlizzardCue = sound.GetCue("Blizzard");
            RingOfFireCue = sound.GetCue("ringoffire");
            ChainLightningCue = sound.GetCue("LightningRepeat");
            lightningCloud = sound.GetCue("lightning_cloud");
            firetrailCue = sound.GetCue("fire_trail");
            battleSongs = new List<BattleSong>();
            // i runs from 1 to 4, giving the songs battlemusic1 to battlemusic4.
            for (int i = 1; i < 5; i++ )
            {
                battleSongs.Add(new BattleSong("battlemusic"+(i), sound));
            }

        }

        public static void update()
        {
            // Volumes are stored as 0 to 100 and passed to the engine as 0 to 1, so 70 becomes
            // 0.7.
            setVariable("sfxvolume", GameStateManager.sfxVol/100f);
            setVariable("musicvolume", GameStateManager.mVol/100f);
            // The engine's Update applies the variables and advances cue state; XACT expects it
            // every frame.
            audio.Update();
        }

        public static void setVariable(string name, float val)
        {
            audio.SetGlobalVariable(name, val);
        }


        public static void playCue(string name)
        {
            // PlayCue fires a one-shot cue, so repeated calls overlap and need no cleanup.
            sound.PlayCue(name);
        }

        public static void playRandomBattleMusic()
        {
            // Adds only what init left missing of the four songs, so the list stays at four; a
            // used song gets a fresh cue when it is played again.
            for (int i = battleSongs.Count + 1; i < 5; i++)
            {
                battleSongs.Add(new BattleSong("battlemusic" + (i), sound));
            }
            int randomIndex=1;
            BattleSong wasActive = activeSong;
            // Loops until it picks a song other than the one playing.
            while (wasActive == activeSong || activeSong == null)
            {
                // Next(0, Count) picks an index from 0 to Count-1, so with four songs any of the
                // four can come up.
                randomIndex = rand.Next(0, battleSongs.Count);
                activeSong = battleSongs.ElementAt(randomIndex);
            }
            
            
            // if paused, resume
            if (activeSong.song.IsPaused)
            {
                activeSong.song.Resume();
                return;
            }

            // if stopped, play
            if (activeSong.song.IsStopped || activeSong.song.IsPrepared)
            {
                // If Play throws because the cue was already used, a fresh cue for the song is
                // played instead.
                try
                {
                    activeSong.song.Play();
                    activeSong.song.Resume();
                }
                catch
                {
                    activeSong.song = sound.GetCue(activeSong.title);
                    activeSong.song.Play();
                }
                return;
            }
        }

        public static void resumeBattleMusic()
        {
            // Does nothing until playRandomBattleMusic has chosen a song.
            if (activeSong != null)
            
            {
                // if paused, resume
                if (activeSong.song.IsPaused)
                {
                    activeSong.song.Resume();
                }

                // if stopped, play; a stopped cue cannot be played again, so it is replaced by
                // a fresh one
                if (activeSong.song.IsStopped || activeSong.song.IsPrepared)
                {
                    if (activeSong.song.IsStopped)
                        activeSong.song = sound.GetCue(activeSong.title);
                    activeSong.song.Play();
                    activeSong.song.Resume();
                    return;
                }

            }
            
        }

        public static void pauseBattleMusic()
        {
            // playRandomBattleMusic always switches to a different song, so only resumeBattleMusic
            // continues the paused one.
            if(activeSong!=null)
            activeSong.song.Pause();
        }

        public static void stopBattleMusic()
        {
            // AsAuthored lets the cue end as the sound bank defines it. resumeBattleMusic later
            // replaces the stopped cue with a fresh one.
            if (activeSong != null)
                activeSong.song.Stop(AudioStopOptions.AsAuthored);
        }

        public static void menuMusicPlay()
        {
            // if paused, resume
            if (menuMusic.IsPaused)
            {
                menuMusic.Resume();
            }

            // if stopped, play
            if (menuMusic.IsStopped || menuMusic.IsPrepared)
            {
                menuMusic.Play();
                menuMusic.Resume();
            }
        }

        public static void menuMusicStop()
        {
            // Pausing keeps the cue usable, so menuMusicPlay continues it from where it paused.
            menuMusic.Pause();
        }


        //lightning cloud
        public static void lightningCloudPlay()
        {
            // if paused, resume
            if (lightningCloud.IsPaused)
            {
                lightningCloud.Resume();
            }

            // if stopped, play
            if (lightningCloud.IsStopped || lightningCloud.IsPrepared)
            {
                // The lightning cloud loop starts fresh only the first time; after
                // lightningCloudStop it resumes.
                lightningCloud.Play();
                lightningCloud.Resume();
            }
        }

        public static void lightningCloudStop()
        {
            // Pauses rather than stops, for the same reason as menuMusicStop.
            lightningCloud.Pause();
        }
        //lightning chain
        public static void ChainLightningCuePlay()
        {
            // if paused, resume
            if (ChainLightningCue.IsPaused)
            {
                ChainLightningCue.Resume();
            }

            // if stopped, play
            if (ChainLightningCue.IsStopped || ChainLightningCue.IsPrepared)
            {
                ChainLightningCue.Play();
                ChainLightningCue.Resume();
            }
        }

        public static void ChainLightningCueStop()
        {
            // Pauses rather than stops, so ChainLightningCuePlay can resume the repeating
            // lightning loop.
            ChainLightningCue.Pause();
        }
        //ring of fire
        public static void RingOfFireCuePlay()
        {
            // if paused, resume
            if (RingOfFireCue.IsPaused)
            {
                RingOfFireCue.Resume();
            }

            // if stopped, play
            if (RingOfFireCue.IsStopped || RingOfFireCue.IsPrepared)
            {
                RingOfFireCue.Play();
                RingOfFireCue.Resume();
            }
        }

        public static void RingOfFireCueStop()
        {
            // Pauses rather than stops, so RingOfFireCuePlay can resume the loop.
            RingOfFireCue.Pause();
        }
        //fire trail
        public static void firetrailCuePlay()
        {
            // if paused, resume
            if (firetrailCue.IsPaused)
            {
                firetrailCue.Resume();
            }

            // if stopped, play
            if (firetrailCue.IsStopped || firetrailCue.IsPrepared)
            {
                firetrailCue.Play();
                firetrailCue.Resume();
            }
        }

        public static void firetrailCueStop()
        {
            // Pauses rather than stops, so firetrailCuePlay can resume the loop.
            firetrailCue.Pause();
        }
        //flame thrower
        public static void flameThrowerCuePlay()
        {
            // if paused, resume
            if (flameThrowerCue.IsPaused)
            {
                flameThrowerCue.Resume();
            }

            // if stopped, play
            if (flameThrowerCue.IsStopped || flameThrowerCue.IsPrepared)
            {
                flameThrowerCue.Play();
                flameThrowerCue.Resume();
            }
        }

        public static void flameThrowerCueStop()
        {
            // Pauses rather than stops, so flameThrowerCuePlay can resume the loop.
            flameThrowerCue.Pause();
        }
        //end music
        public static void endMusicPlay()
        {
            // if paused, resume
            if (endMusic.IsPaused)
            {
                endMusic.Resume();
            }

            // if stopped, play
            if (endMusic.IsStopped || endMusic.IsPrepared)
            {
                // Uses the same resume-or-start pattern as menuMusicPlay, on the cue fetched as
                // musicEnd.
                endMusic.Play();
                endMusic.Resume();
            }
        }

        public static void endMusicStop()
        {
            // Pauses so endMusicPlay can continue the same cue later.
            endMusic.Pause();
        }
    }
}
