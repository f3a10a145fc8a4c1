// Stand-in for Managed DirectX Microsoft.DirectX.DirectSound (Device, BufferDescription,
// SecondaryBuffer, CooperativeLevel, BufferPlayFlags, ControlUnavailableException), written from the
// calls of 015 RobotForm's order and fill sounds. A plain sound device: a SecondaryBuffer loads the
// wave file, applies its Volume to 16-bit PCM samples and plays it through System.Media.SoundPlayer;
// where there is no sound device the play does nothing.
using System;
using System.IO;
using System.Media;
using System.Windows.Forms;

namespace Microsoft.DirectX
{
    /// <summary>Base of the errors the sound classes raise.</summary>
    public class DirectXException : Exception
    {
        public DirectXException(string message) : base(message) { }
        public DirectXException(string message, Exception inner) : base(message, inner) { }
    }
}

namespace Microsoft.DirectX.DirectSound
{
    public enum CooperativeLevel { Normal = 1, Priority = 2, WritePrimary = 4 }

    [Flags]
    public enum BufferPlayFlags { Default = 0, Looping = 1 }

    /// <summary>Raised when a buffer asks for a control the device cannot give.</summary>
    public class ControlUnavailableException : DirectXException
    {
        public ControlUnavailableException(string message) : base(message) { }
    }

    /// <summary>The sound device (the system's default output).</summary>
    public class Device : IDisposable
    {
        private Control _owner;
        private CooperativeLevel _level = CooperativeLevel.Normal;

        public Device() { }

        /// <summary>Binds the device to the window that owns the sounds.</summary>
        public void SetCooperativeLevel(Control owner, CooperativeLevel level)
        {
            if (owner == null) throw new ArgumentNullException("owner");
            _owner = owner;
            _level = level;
        }

        public CooperativeLevel Level { get { return _level; } }
        internal Control Owner { get { return _owner; } }
        public void Dispose() { _owner = null; }
    }

    /// <summary>How a buffer is created.</summary>
    public class BufferDescription
    {
        public bool GlobalFocus { get; set; }
        public bool LocateInHardware { get; set; }
        public bool LocateInSoftware { get; set; }
        public bool ControlVolume { get; set; }
        public bool ControlPan { get; set; }
        public bool ControlFrequency { get; set; }
    }

    /// <summary>A sound loaded from a wave file, ready to play.</summary>
    public class SecondaryBuffer : IDisposable
    {
        private readonly byte[] _wave;
        private readonly BufferDescription _desc;
        private int _volume;
        private SoundPlayer _player;
        private bool _playing;

        public SecondaryBuffer(string fileName, BufferDescription desc, Device device)
        {
            if (desc == null) throw new ArgumentNullException("desc");
            if (device == null) throw new ArgumentNullException("device");
            _desc = desc;
            _wave = File.ReadAllBytes(fileName);
            if (_wave.Length < 12 || _wave[0] != 'R' || _wave[1] != 'I' || _wave[2] != 'F' || _wave[3] != 'F')
                throw new ArgumentException("Not a wave file: " + fileName);
        }

        /// <summary>Attenuation in hundredths of a decibel, from -10000 (silent) to 0 (full).</summary>
        public int Volume
        {
            get { return _volume; }
            set
            {
                if (!_desc.ControlVolume) throw new ControlUnavailableException("The buffer was created without ControlVolume.");
                if (value > 0 || value < -10000) throw new ArgumentOutOfRangeException("value");
                _volume = value;
            }
        }

        public bool Playing { get { return _playing; } }

        /// <summary>Plays the sound from the start; a sound already playing is restarted.</summary>
        public void Play(int priority, BufferPlayFlags flags)
        {
            Stop();
            try
            {
                _player = new SoundPlayer(new MemoryStream(Scaled()));
                if ((flags & BufferPlayFlags.Looping) != 0) _player.PlayLooping(); else _player.Play();
                _playing = true;
            }
            catch (Exception)
            {
                // no sound device on this machine: nothing is heard
                _player = null;
            }
        }

        public void Stop()
        {
            if (_player != null)
            {
                try { _player.Stop(); } catch (Exception) { }
                _player.Dispose();
                _player = null;
            }
            _playing = false;
        }

        /// <summary>The wave with the volume applied to its 16-bit PCM data (other formats unchanged).</summary>
        private byte[] Scaled()
        {
            if (_volume == 0) return _wave;
            byte[] w = (byte[])_wave.Clone();
            double gain = Math.Pow(10.0, _volume / 2000.0);
            int pos = 12, bits = 0, fmt = 0;
            while (pos + 8 <= w.Length)
            {
                string id = System.Text.Encoding.ASCII.GetString(w, pos, 4);
                int size = BitConverter.ToInt32(w, pos + 4);
                int body = pos + 8;
                if (size < 0 || body + size > w.Length) size = w.Length - body;
                if (id == "fmt " && size >= 16) { fmt = BitConverter.ToInt16(w, body); bits = BitConverter.ToInt16(w, body + 14); }
                else if (id == "data" && fmt == 1 && bits == 16)
                {
                    for (int i = body; i + 1 < body + size; i += 2)
                    {
                        int s = (int)(BitConverter.ToInt16(w, i) * gain);
                        w[i] = (byte)(s & 0xFF); w[i + 1] = (byte)((s >> 8) & 0xFF);
                    }
                }
                pos = body + size + (size & 1);
            }
            return w;
        }

        public void Dispose() { Stop(); }
    }
}
