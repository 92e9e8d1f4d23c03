// Stand-in for the Unity engine: AudioClip, AudioSource, Microphone. Nothing is heard: a source writes
// "[audio] <clip name>" to the log and is playing for the clip's length in game time. Clips carry real
// sample data; the microphone reads it from a WAV file.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Only UNKNOWN and WAV exist here. Unity's AudioType has many more formats and uses the same
    /// numbers for these two.
    /// </summary>
    public enum AudioType { UNKNOWN = 0, WAV = 20 }

    public sealed class AudioClip : Object
    {
        float[] data = new float[0];   // interleaved
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency == 0 ? 0 : samples / (float)frequency; } }

        AudioClip() { }

        /// <summary>A silent clip of LENGTHSAMPLES samples per channel.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // The stream argument is ignored. Every clip holds all its samples in memory, zeroed
            // at first, and GetData and SetData can read and write them.
            return new AudioClip
            {
                name = name,
                samples = lengthSamples,
                channels = channels,
                frequency = frequency,
                data = new float[lengthSamples * channels],
            };
        }

        /// <summary>Copies from sample OFFSETSAMPLES on, wrapping round at the end.</summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            if (this.data.Length == 0) { return false; }
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length; i++) { data[i] = this.data[(start + i) % this.data.Length]; }
            return true;
        }

        /// <summary>Writes from sample OFFSETSAMPLES on, wrapping round at the end.</summary>
        public bool SetData(float[] data, int offsetSamples)
        {
            if (this.data.Length == 0) { return false; }
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length; i++) { this.data[(start + i) % this.data.Length] = data[i]; }
            return true;
        }

        internal static AudioClip FromWav(string name, byte[] bytes)
        {
            int channels, frequency;
            float[] d = Wav.Read(bytes, out channels, out frequency);
            AudioClip c = Create(name, d.Length / channels, channels, frequency, false);
            c.data = d;
            return c;
        }
    }

    /// <summary>
    /// This stub has no playOnAwake, so a source sounds only after Play. In Unity that setting
    /// starts out true and plays the clip as soon as the source is enabled.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool playing;
        double start;

        /// <summary>True for the clip's length of game time after Play (always while looping).</summary>
        public bool isPlaying
        {
            get
            {
                return playing && clip != null && (loop || Host.now < start + Host.Exact(clip.length));
            }
        }

        public int timeSamples
        {
            get { return isPlaying && clip != null && clip.samples > 0 ? (int)((Host.now - start) * clip.frequency) % clip.samples : 0; }
            set { if (clip != null && clip.frequency > 0) { start = Host.now - value / (double)clip.frequency; } }
        }

        public void Play()
        {
            if (clip == null) { return; }
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            playing = true;
            start = Host.now;
            Debug.Log("[audio] " + clip.name);
        }

        public void Stop() { playing = false; }

        void OnDisable() { Stop(); }

        internal override void OnCloned()
        {
            base.OnCloned();
            Stop();
        }
    }

    /// <summary>Records from the WAV file named by env MICROPHONE_WAV or wavPath (silence without one),
    /// at the pace of game time.</summary>
    public static class Microphone
    {
        /// <summary>Settable by the host; default from env MICROPHONE_WAV.</summary>
        public static string wavPath = Environment.GetEnvironmentVariable("MICROPHONE_WAV");

        static AudioClip clip;
        static bool recording, loop;
        static double start;
        static long written;
        static float[] source;        // the WAV, mono
        static int sourceFrequency;

        /// <summary>0 and 0: any frequency.</summary>
        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
        {
            minFreq = 0;
            maxFreq = 0;
        }

        /// <summary>
        /// The device name is ignored here and in End, IsRecording and GetPosition. Every name
        /// records from the one shared WAV source, so a new Start ends whatever recording is in
        /// progress.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            End(deviceName);
            Microphone.loop = loop;
            clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            source = new float[0];
            sourceFrequency = frequency;
            if (!string.IsNullOrEmpty(wavPath) && File.Exists(wavPath))
            {
                int ch;
                float[] d = Wav.Read(File.ReadAllBytes(wavPath), out ch, out sourceFrequency);
                source = new float[d.Length / ch];
                for (int i = 0; i < source.Length; i++)
                {
                    float sum = 0;
                    for (int c = 0; c < ch; c++) { sum += d[i * ch + c]; }
                    source[i] = sum / ch;
                }
            }
            else if (!string.IsNullOrEmpty(wavPath))
            {
                Debug.LogWarning("Microphone: no file " + wavPath + ", recording silence");
            }
            start = Host.now;
            written = 0;
            recording = true;
            return clip;
        }

        public static void End(string deviceName)
        {
            if (recording) { Catch(); }
            recording = false;
            written = 0;
        }

        public static bool IsRecording(string deviceName)
        {
            Catch();
            return recording;
        }

        /// <summary>The sample the recording has reached in its clip.</summary>
        public static int GetPosition(string deviceName)
        {
            Catch();
            if (clip == null || clip.samples == 0 || (!recording && written == 0)) { return 0; }
            return loop ? (int)(written % clip.samples) : (int)Math.Min(written, clip.samples);
        }

        /// <summary>Writes the samples heard since the last call into the clip.</summary>
        static void Catch()
        {
            if (!recording || clip == null || clip.samples == 0) { return; }
            long target = (long)Math.Floor((Host.now - start) * clip.frequency + 1e-6);
            if (!loop && target >= clip.samples)
            {
                target = clip.samples;
                recording = false;
            }
            if (target <= written) { return; }
            var chunk = new float[target - written];
            for (long k = written; k < target; k++)
            {
                long s = (long)(k * (double)sourceFrequency / clip.frequency);
                chunk[k - written] = s < source.Length ? source[s] : 0f;
            }
            clip.SetData(chunk, (int)(written % clip.samples));
            written = target;
        }
    }

    /// <summary>Reads RIFF WAV files (PCM 8/16/24/32-bit and 32-bit float).</summary>
    internal static class Wav
    {
        internal static float[] Read(byte[] b, out int channels, out int frequency)
        {
            if (b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF" || Encoding.ASCII.GetString(b, 8, 4) != "WAVE")
            {
                throw new InvalidDataException("not a WAV file");
            }
            channels = 0;
            frequency = 0;
            int format = 0, bits = 0, pos = 12;
            while (pos + 8 <= b.Length)
            {
                string id = Encoding.ASCII.GetString(b, pos, 4);
                int size = BitConverter.ToInt32(b, pos + 4);
                int body = pos + 8;
                if (id == "fmt ")
                {
                    format = BitConverter.ToUInt16(b, body);
                    channels = BitConverter.ToUInt16(b, body + 2);
                    frequency = BitConverter.ToInt32(b, body + 4);
                    bits = BitConverter.ToUInt16(b, body + 14);
                    if (format == 0xFFFE && size >= 26) { format = BitConverter.ToUInt16(b, body + 24); }
                }
                else if (id == "data")
                {
                    if (channels == 0) { throw new InvalidDataException("WAV data before fmt"); }
                    int bytesPer = bits / 8;
                    int n = Math.Min(size, b.Length - body) / bytesPer;
                    n -= n % channels;
                    var d = new float[n];
                    for (int i = 0; i < n; i++)
                    {
                        int p = body + i * bytesPer;
                        if (format == 3 && bits == 32) { d[i] = BitConverter.ToSingle(b, p); }
                        else if (bits == 8) { d[i] = (b[p] - 128) / 128f; }
                        else if (bits == 16) { d[i] = BitConverter.ToInt16(b, p) / 32768f; }
                        else if (bits == 24) { d[i] = ((b[p] << 8 | b[p + 1] << 16 | b[p + 2] << 24) >> 8) / 8388608f; }
                        else if (bits == 32) { d[i] = BitConverter.ToInt32(b, p) / 2147483648f; }
                        else { throw new InvalidDataException("unsupported WAV sample size " + bits); }
                    }
                    return d;
                }
                pos = body + size + (size & 1);
            }
            throw new InvalidDataException("WAV without data");
        }
    }
}
