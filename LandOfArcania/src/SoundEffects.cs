/*
 * Plays sound effects through DirectSound and music through AudioVideoPlayback. The constructor
 * preloads each effect folder's wav files into shared static lists of buffers, and
 * PlaySoundFromArray plays a random one; PlaySoundFromFile and PlayRandomWavFileFromDirectory
 * build a fresh buffer on each call. An instance keeps one music Audio. PlayMidiFile starts it,
 * reopens it after it stops, or, while a song plays, starts a 50 ms Timer whose SoundFader_Tick
 * fades the song out and then opens the queued file.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Microsoft.DirectX.AudioVideoPlayback;

public class SoundEffects
{
    /// <summary>
    /// Set while a fade is under way. While it is set, the instance PlayMidiFile drops new songs
    /// and IsMidiPlaying reports playing.
    /// </summary>
    public static bool isSoundFading=false;
    private const int SND_ASYNC = 0x0001;
    private const int SND_MEMORY = 0x0004;

    private Audio m_Audio;
    private Timer m_SoundFader;
    /// <summary>
    /// The file SoundFader_Tick opens once the current song has faded out.
    /// </summary>
    private string m_SndToPlayAfterFade;
    public static string m_SndCurrentlyPlaying;
    /// <summary>
    /// When set, the next tick ends the fade. The current song stays at the volume it has reached,
    /// and the queued file is never opened.
    /// </summary>
    public static bool m_StopFadingImmediately;
    /// <summary>
    /// Each list holds preloaded SecondaryBuffers for one effect. The lists are static and the
    /// constructor appends without clearing, so building a second instance adds another copy of
    /// every buffer.
    /// </summary>
    public static System.Collections.ArrayList sARROWSHOOT = new ArrayList();
    public static System.Collections.ArrayList sHUMANTAUNTMALE = new ArrayList();
    public static System.Collections.ArrayList sSTEPGRASS = new ArrayList();
    public static System.Collections.ArrayList sSTEPROAD = new ArrayList();
    public static System.Collections.ArrayList sStepTrees = new ArrayList();
    public static System.Collections.ArrayList sSWORDSWINGHIT = new ArrayList();
    public static System.Collections.ArrayList sSWORDSWINGMISS = new ArrayList();
    public static System.Collections.ArrayList sSTEPDESERT = new ArrayList();
    public static System.Collections.ArrayList sSTEPSWAMP = new ArrayList();

    private static Microsoft.DirectX.DirectSound.Device SndDevice;
    public SoundEffects(Microsoft.DirectX.DirectSound.Device device)
    {
        SndDevice = device;
        int z = 0;
        DirectoryInfo di;
        FileInfo[] filesInDir;
        Microsoft.DirectX.DirectSound.BufferDescription desc = new Microsoft.DirectX.DirectSound.BufferDescription();
        // ControlVolume lets the play methods set Volume on these buffers, and LocateInSoftware
        // makes DirectSound mix them in software.
        desc.ControlFrequency = true;
        desc.ControlPan = true;
        desc.ControlPositionNotify = true;
        desc.ControlVolume = true;
        desc.LocateInSoftware = true;
        // One try covers every folder, so a missing folder stops loading at that point: lists
        // filled before it keep their buffers and the rest stay empty. Folder paths are relative
        // to the current working directory.
        try
        {
            di = new DirectoryInfo("Sound/ArrowShoot");
            filesInDir = di.GetFiles("*.wav");
            for (z = 0; z < filesInDir.GetLength(0); z++)
            {
                sARROWSHOOT.Add(new Microsoft.DirectX.DirectSound.SecondaryBuffer(filesInDir[z].FullName, desc, device));
            }

            di = new DirectoryInfo("Sound/StepTrees");
            filesInDir = di.GetFiles("*.wav");
            for (z = 0; z < filesInDir.GetLength(0); z++)
            {
                sStepTrees.Add(new Microsoft.DirectX.DirectSound.SecondaryBuffer(filesInDir[z].FullName, desc, device));
            }

            di = new DirectoryInfo("Sound/StepGrass");
            filesInDir = di.GetFiles("*.wav");
            for (z = 0; z < filesInDir.GetLength(0); z++)
            {
                sSTEPGRASS.Add(new Microsoft.DirectX.DirectSound.SecondaryBuffer(filesInDir[z].FullName, desc, device));
            }

            di = new DirectoryInfo("Sound/StepRoad");
            filesInDir = di.GetFiles("*.wav");
            for (z = 0; z < filesInDir.GetLength(0); z++)
            {
                sSTEPROAD.Add(new Microsoft.DirectX.DirectSound.SecondaryBuffer(filesInDir[z].FullName, desc, device));
            }

            di = new DirectoryInfo("Sound/SwordSwingHit");
            filesInDir = di.GetFiles("*.wav");
            for (z = 0; z < filesInDir.GetLength(0); z++)
            {
                sSWORDSWINGHIT.Add(new Microsoft.DirectX.DirectSound.SecondaryBuffer(filesInDir[z].FullName, desc, device));
            }

            di = new DirectoryInfo("Sound/SwordSwingMiss");
            filesInDir = di.GetFiles("*.wav");
            for (z = 0; z < filesInDir.GetLength(0); z++)
            {
                sSWORDSWINGMISS.Add(new Microsoft.DirectX.DirectSound.SecondaryBuffer(filesInDir[z].FullName, desc, device));
            }

            di = new DirectoryInfo("Sound/StepDesert");
            filesInDir = di.GetFiles("*.wav");
            for (z = 0; z < filesInDir.GetLength(0); z++)
            {
                sSTEPDESERT.Add(new Microsoft.DirectX.DirectSound.SecondaryBuffer(filesInDir[z].FullName, desc, device));
            }

            di = new DirectoryInfo("Sound/StepSwamp");
            filesInDir = di.GetFiles("*.wav");
            for (z = 0; z < filesInDir.GetLength(0); z++)
            {
                sSTEPSWAMP.Add(new Microsoft.DirectX.DirectSound.SecondaryBuffer(filesInDir[z].FullName, desc, device));
            }
        }
        catch (Exception exc)
        {
            InitializeGame.Log("***Error. SoundEffects Exception: " + exc.ToString());
        }
    }
    public static void PlaySoundFromArray(ArrayList soundArray)
    {
        if (Globals.g_bPlaySound == false) return;
        if (soundArray.Count == 0)
        {
            InitializeGame.Log("*Error. PlaySoundFromArray has no sound to play. ArraySize is zero.");
            return;
        }
        // Next(Count) picks an index from 0 to Count - 1.
        int SoundToPlay = Globals.rng.Next(soundArray.Count);
        // A buffer whose play cursor is past the start is treated as busy. The call then plays
        // nothing, rather than restarting that buffer or trying another.
        if (((Microsoft.DirectX.DirectSound.SecondaryBuffer)soundArray[SoundToPlay]).PlayPosition > 0)
        {
            return;
        }
        int VolumeSetting;
        // Maps a 0 to 100 setting onto DirectSound volume in hundredths of a decibel, where 0 is
        // the recording's own level. 100 gives 0, 75 gives 25 * -8000 / 100 = -2000, and 0 gives
        // -8000; the music methods use the same mapping with g_volMusic.
        VolumeSetting = (100 - Globals.g_volSndEfx) * -8000 / 100;// Flipped.
        ((Microsoft.DirectX.DirectSound.SecondaryBuffer)soundArray[SoundToPlay]).Volume = VolumeSetting;
        ((Microsoft.DirectX.DirectSound.SecondaryBuffer)soundArray[SoundToPlay]).Play(0, Microsoft.DirectX.DirectSound.BufferPlayFlags.Default);
    }

    public static void PlaySoundFromFile(Microsoft.DirectX.DirectSound.Device device, string soundFile)
    {
        if (Globals.g_bPlaySound == false) return;
        Microsoft.DirectX.DirectSound.BufferDescription desc = new Microsoft.DirectX.DirectSound.BufferDescription();
        desc.ControlFrequency = true;
        desc.ControlPan = true;
        desc.ControlPositionNotify = true;
        desc.ControlVolume = true;
        desc.LocateInSoftware = true;
        try
        {
            // A new buffer is read from disk on every call, so repeated calls can overlap. A load
            // or play failure is logged with the file name and not rethrown.
            Microsoft.DirectX.DirectSound.SecondaryBuffer b = new Microsoft.DirectX.DirectSound.SecondaryBuffer(soundFile, desc, device);
            int VolumeSetting;
            VolumeSetting = (100 - Globals.g_volSndEfx) * -8000 / 100;// Flipped.
            b.Volume = VolumeSetting;
            b.Play(0, Microsoft.DirectX.DirectSound.BufferPlayFlags.Default);
        }
        catch (Exception exc)
        {
            InitializeGame.Log("***Error.  PlaySoundFromFile threw an exception: " + exc.ToString());
            InitializeGame.Log("***Error playing: " + soundFile);
        }
    }

    public static void PlayRandomWavFileFromDirectory(Microsoft.DirectX.DirectSound.Device device, string sDirectory)
    {
        if (Globals.g_bPlaySound == false) return;
        // GetFiles and the random pick sit outside the try, so a missing directory throws to the
        // caller. For an empty folder, Next(0) returns 0, and filesInDir[0] then fails inside the
        // try and is only logged.
        DirectoryInfo di = new DirectoryInfo(sDirectory);
        FileInfo[] filesInDir = di.GetFiles("*.wav");
        int SoundToPlay = Globals.rng.Next(filesInDir.GetLength(0));
        Microsoft.DirectX.DirectSound.BufferDescription desc = new Microsoft.DirectX.DirectSound.BufferDescription();
        desc.ControlFrequency = true;
        desc.ControlPan = true;
        desc.ControlPositionNotify = true;
        desc.ControlVolume = true;
        desc.LocateInSoftware = true;
        try
        {
            Microsoft.DirectX.DirectSound.SecondaryBuffer b = new Microsoft.DirectX.DirectSound.SecondaryBuffer(sDirectory + "/" + filesInDir[SoundToPlay].Name, desc, device);
            int VolumeSetting;
            VolumeSetting = (100 - Globals.g_volSndEfx) * -8000 / 100;// Flipped.
            b.Volume = VolumeSetting;
            b.Play(0, Microsoft.DirectX.DirectSound.BufferPlayFlags.Default);
        }
        catch (Exception exc)
        {
            InitializeGame.Log("***Error.  PlaySoundFromFile threw an exception: " + exc.ToString());
        }
    }

    /// <summary>
    /// The Audio and device arguments are not used as inputs. Returns a new Audio, or null when
    /// music is off or the file is missing. Volume comes from g_volMusic.
    /// </summary>
    public static Audio PlayMidiFile(Audio Audio, Microsoft.DirectX.DirectSound.Device device, string MidiFileName)
    {
        if (Globals.g_bPlayMidi == false)
        {
            InitializeGame.Log("PlayMidiFile toggle");
            return null;
        }

        if (File.Exists(MidiFileName) == false)
        {
            InitializeGame.Log("***Error: PlayMidiFile. File doesn't exist: " + MidiFileName);
            return null;
        }
        // Unlike the instance overload, this attaches no Ending handler and cannot fade. The
        // caller owns the returned Audio and must keep it in order to stop it, though
        // m_SndCurrentlyPlaying is still updated.
        Audio = new Audio(MidiFileName);
        int VolumeSetting;
        VolumeSetting = (100 - Globals.g_volMusic) * -8000 / 100;// Flipped.
        Audio.Volume = VolumeSetting;
        Audio.Play();
        m_SndCurrentlyPlaying = MidiFileName;
        return Audio;
    }
    /// <summary>
    /// Runs every 50 ms, lowering the volume by 200 per tick until it would pass -8000, then
    /// switches songs. Starting from 0, the 41st tick computes -8200 (about two seconds); starting
    /// from -2000, it is the 31st.
    /// </summary>
    private void SoundFader_Tick(object sender, EventArgs e)
    {
        // There is nothing to fade once StopPlayingMusic has released the Audio.
        if (m_Audio == null)
        {
            return;
        }
        if (m_StopFadingImmediately)
        {
            isSoundFading = false;
            m_SoundFader.Stop();
            return;
        }
        int Volume;
        Volume = m_Audio.Volume;
        Volume -= 200;
        if (Volume < -8000)
        {
            m_Audio.Stop();
            isSoundFading = false;
            try
            {
                // An open failure is only logged, and the volume reset and Play below still run on
                // m_Audio.
                m_Audio.Open(m_SndToPlayAfterFade);
            }
            catch (Exception exc)
            {
                InitializeGame.Log(exc.ToString());
            }
            int VolumeSetting;
            // The new song starts at the music setting, not at the faded level.
            VolumeSetting = (100 - Globals.g_volMusic) * -8000 / 100;// Flipped.
            m_Audio.Volume = VolumeSetting;
            m_Audio.Play();
            m_SoundFader.Stop();
            return;
        }
        else
        {
            m_Audio.Volume = Volume;
        }
    }

    /// <summary>
    /// Picks one of three paths by the state of m_Audio: create it, reopen a stopped one, or fade
    /// the playing song out into this file.
    /// </summary>
    public void PlayMidiFile(string MidiFileName)
    {
        if (Globals.g_bPlayMidi == false)
        {
            InitializeGame.Log("PlayMidiFile toggle");
            return;
        }

        if (File.Exists(MidiFileName) == false)
        {
            InitializeGame.Log("***Error: PlayMidiFile. File doesn't exist: " + MidiFileName);
            return;
        }
        if (m_Audio == null)
        {
            m_Audio = new Audio(MidiFileName);
            int VolumeSetting;
            VolumeSetting = (100 - Globals.g_volMusic) * -8000 / 100;// Flipped.
            m_Audio.Volume = VolumeSetting;
            m_Audio.Play();
            m_SndCurrentlyPlaying = MidiFileName;
            m_Audio.Ending += new EventHandler(m_Audio_Ending);	// (The song is going to fade out rather than end...)
        }
        else if (m_Audio.Playing == false)
        {
            if (Globals.g_bPlayMidi)
            {
                m_Audio.Open(MidiFileName);
                int VolumeSetting;
                VolumeSetting = (100 - Globals.g_volMusic) * -8000 / 100;// Flipped.
                m_Audio.Volume = VolumeSetting;
                m_Audio.Play();
                m_SndCurrentlyPlaying = MidiFileName;
                // Removing the handler before adding it keeps a single Ending subscription,
                // however many times a stopped Audio is reopened.
                m_Audio.Ending -= new EventHandler(m_Audio_Ending);
                m_Audio.Ending += new EventHandler(m_Audio_Ending);	// (The song is going to fade out rather than end...)
            }
        }
        else
        {
            // At this point, there is a song playing...
            //	Only start a new song if enough time has passed...
            if (isSoundFading)
            {
                // A request made during a fade is dropped, not queued; the song already queued
                // still plays.
                InitializeGame.Log("Sound is still fading...");
                return;
            }
            else
            {
                // A new Timer is made for each fade. From now on m_SndCurrentlyPlaying names the
                // queued file, though the old song stays audible until the fade ends. Asking for
                // the file already playing still fades it out and restarts it.
                m_SoundFader = new Timer();
                m_SoundFader.Tick += new EventHandler(SoundFader_Tick);
                m_SoundFader.Interval = 50;
                m_SndToPlayAfterFade = MidiFileName;
                m_SndCurrentlyPlaying = m_SndToPlayAfterFade;
                isSoundFading = true;
                m_StopFadingImmediately = false;
                m_SoundFader.Start();
            }
        }
    }
    public bool IsMidiPlaying()
    {
        if (m_Audio == null)
        {
            InitializeGame.Log("Midi is not playing because audio is null");
            return false;
        }
        // A fade counts as playing. Returning here, before the volume reset below, keeps the fade
        // from jumping back to full music volume.
        if (isSoundFading) return true;
        if (m_Audio.Playing)
        {
            // While a song plays normally, each call reapplies g_volMusic, so a changed setting
            // takes effect at the next check.
            int VolumeSetting;
            VolumeSetting = (100 - Globals.g_volMusic) * -8000 / 100;// Flipped.
            m_Audio.Volume = VolumeSetting;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Paused audio is left untouched. Otherwise the Audio is stopped and released, with any fade
    /// under way, so the next PlayMidiFile creates a fresh one and attaches Ending again.
    /// </summary>
    public void StopPlayingMusic()
    {
        if (m_Audio == null)
        {
            return;
        }
        if (m_Audio.Paused)
        {
            return;
        }
        // Stopping the fader first drops any queued song along with the fade.
        if (m_SoundFader != null) m_SoundFader.Stop();
        isSoundFading = false;
        m_Audio.Stop();
        m_Audio.Dispose();
        m_Audio = null;
    }

    public void PlayCombatMusic(bool bIsScout)
    {
        if (Globals.g_bPlayMidi == false) return;
        if (bIsScout)
        {
            // Next(9) returns 0 to 8, one value per case, so each of the nine tracks is equally
            // likely. Playback goes through PlayMidiFile, so a song already playing is faded out
            // first.
            switch (Globals.rng.Next(9))
            {
                case 0:
                    PlayMidiFile(@"Sound/Music/Music2/combat (thiefy).mp3");
                    break;
                case 1:
                    PlayMidiFile(@"Sound/Music/Music2/combat (trumpet).mp3");
                    break;
                case 2:
                    PlayMidiFile(@"Sound/Music/Music2/combat vers. 4.mp3");
                    break;
                case 3:
                    PlayMidiFile(@"Sound/Music/Music2/combat_0.mp3");
                    break;
                case 4:
                    PlayMidiFile(@"Sound/Music/Music2/combat_2.mp3");
                    break;
                case 5:
                    PlayMidiFile(@"Sound/Music/Music2/graveyard_0.mp3");
                    break;
                case 6:
                    PlayMidiFile(@"Sound/Music/Music2/combat_latin_0.mp3");
                    break;
                case 7:
                    PlayMidiFile(@"Sound/Music/Music2/combat_trumpet.mp3");
                    break;
                case 8:
                    PlayMidiFile(@"Sound/Music/Music2/nes.mp3");
                    break;
            }

        }
        else
        {
            PlayMidiFile(@"Sound/Music/Music1/Columbus.mp3");
        }
    }
    /// <summary>
    /// Stopping here leaves m_Audio not playing, so the next PlayMidiFile takes its reopen path. If
    /// Stop throws, m_Audio is dropped and the next call creates a new Audio.
    /// </summary>
    private void m_Audio_Ending(object sender, EventArgs e)
    {
        InitializeGame.Log("song is ending...");
        try
        {
            m_Audio.Stop();
        }
        catch (Exception exc)
        {
            InitializeGame.Log("***Error: Exception Caught on m_Audio_Ending of SoundEffects.cs: " + exc.ToString());
            m_Audio = null;
        }
    }
}
