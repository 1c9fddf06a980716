// Stand-in for Managed DirectX 1.1 AudioVideoPlayback.Audio (the music player): silent; it keeps
// the volume and the playing state the game reads back.
using System;
using System.IO;

namespace Microsoft.DirectX.AudioVideoPlayback
{
    public class Audio : IDisposable
    {
        private bool playing;

        public Audio(string fileName)
        {
            Open(fileName);
        }

        /// <summary>Raised at the end of the media; the silent stand-in never reaches it.</summary>
        public event EventHandler Ending;

        /// <summary>Attenuation in hundredths of a decibel; returns the last value set.</summary>
        public int Volume { get; set; }

        public bool Playing
        {
            get { return playing; }
        }

        public bool Paused
        {
            get { return false; }
        }

        /// <summary>Loads a new file (stopping the current one); does not start playing.</summary>
        public void Open(string fileName)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");
            if (!File.Exists(fileName)) throw new FileNotFoundException("Media file not found.", fileName);
            playing = false;
        }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        public void Dispose()
        {
            playing = false;
        }
    }
}
