// Stand-in for Managed DirectX 1.1 DirectSound: a silent sound device. Buffers are checked
// (a null stream or a missing file throws, as the game expects) but never heard.
using System;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectSound
{
    public enum CooperativeLevel
    {
        Normal = 1,
    }

    public enum BufferPlayFlags
    {
        Default = 0,
    }

    public class Device
    {
        public Device()
        {
        }

        public void SetCooperativeLevel(Control owner, CooperativeLevel level)
        {
        }
    }

    public class BufferDescription
    {
        public bool ControlFrequency { get; set; }
        public bool ControlPan { get; set; }
        public bool ControlPositionNotify { get; set; }
        public bool ControlVolume { get; set; }
        public bool LocateInSoftware { get; set; }
    }

    public class SecondaryBuffer
    {
        public SecondaryBuffer(string fileName, BufferDescription desc, Device parent)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");
            if (!File.Exists(fileName)) throw new FileNotFoundException("Sound file not found.", fileName);
        }

        public SecondaryBuffer(Stream source, BufferDescription desc, Device parent)
        {
            if (source == null) throw new ArgumentNullException("source");
        }

        /// <summary>Attenuation in hundredths of a decibel, -10000..0.</summary>
        public int Volume { get; set; }

        /// <summary>Always 0: the silent buffer finishes at once, so pooled sounds can be replayed.</summary>
        public int PlayPosition
        {
            get { return 0; }
        }

        public void Play(int priority, BufferPlayFlags flags)
        {
        }

        public void Stop()
        {
        }
    }
}
