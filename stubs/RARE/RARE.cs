// Stand-in for RARE (the microphone recording and WAV export asset): records from the engine
// stand-in's Microphone, and on stop writes what was recorded, scaled by OutputVolume, as a 16-bit
// PCM WAV file at Application.persistentDataPath/<name>.wav (before StopMicRecording returns), then
// hands the clip to the callback at the next UnityEngine.Host.Frame, as the real export finishes
// later. Host.Resetting ends a recording and drops pending callbacks.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class RARE
{
    const string Device = "";
    const int Frequency = 44100;

    static RARE instance;
    static readonly List<Action> pending = new List<Action>();

    public static RARE Instance
    {
        get
        {
            if (instance == null) { instance = new RARE(); }
            return instance;
        }
    }

    static RARE()
    {
        Host.Frame += Deliver;
        Host.Resetting += () =>
        {
            if (instance != null && instance.micClip != null) { Microphone.End(Device); }
            instance = null;
            pending.Clear();
        };
    }

    AudioClip micClip;      // the microphone's clip while recording, else null
    float volume = 1f;

    /// <summary>Starts recording from the microphone, for at most MAX_SECONDS.</summary>
    public void StartMicRecording(int MAX_SECONDS)
    {
        if (micClip != null) { Microphone.End(Device); }
        micClip = Microphone.Start(Device, false, MAX_SECONDS, Frequency);
        Debug.Log("[rare] recording (" + MAX_SECONDS + " s at most)");
    }

    /// <summary>
    /// Stops recording and writes FILE_NAME.wav under persistentDataPath. CALLBACK (may be null)
    /// then gets the recorded clip, named FILE_NAME, and FILE_NAME. POPUP, a "saving" panel in the
    /// real asset, is not used: the file is written at once.
    /// </summary>
    public void StopMicRecording(string FILE_NAME, Action<AudioClip, string> CALLBACK, GameObject POPUP)
    {
        if (micClip == null)
        {
            Debug.LogWarning("[rare] StopMicRecording: not recording");
            return;
        }
        // A recording that ran to its end has stopped by itself and holds the whole clip.
        int length = Microphone.IsRecording(Device) ? Microphone.GetPosition(Device) : micClip.samples;
        Microphone.End(Device);
        int channels = micClip.channels;
        int frequency = micClip.frequency;
        length = Math.Max(1, Math.Min(length, micClip.samples));

        float[] data = new float[length * channels];
        micClip.GetData(data, 0);
        micClip = null;
        for (int i = 0; i < data.Length; i++)
        {
            data[i] = Math.Max(-1f, Math.Min(1f, data[i] * volume));
        }

        string path = Application.persistentDataPath + "/" + FILE_NAME + ".wav";
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        WriteWav(path, data, channels, frequency);
        Debug.Log("[rare] saved " + path + " (" + ((float)length / frequency).ToString("0.00") + " s)");

        AudioClip clip = AudioClip.Create(FILE_NAME, length, channels, frequency, false);
        clip.SetData(data, 0);
        if (CALLBACK != null)
        {
            pending.Add(() => CALLBACK(clip, FILE_NAME));
        }
    }

    /// <summary>The gain (0..1 from the volume slider) applied to what is saved from now on.</summary>
    public void OutputVolume(float VOLUME)
    {
        volume = VOLUME;
        Debug.Log("[rare] output volume " + VOLUME);
    }

    static void WriteWav(string PATH, float[] SAMPLES, int CHANNELS, int FREQUENCY)
    {
        using (BinaryWriter w = new BinaryWriter(File.Create(PATH)))
        {
            int dataBytes = SAMPLES.Length * 2;
            w.Write(new[] { 'R', 'I', 'F', 'F' });
            w.Write(36 + dataBytes);
            w.Write(new[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
            w.Write(16);                        // fmt chunk size
            w.Write((short)1);                  // PCM
            w.Write((short)CHANNELS);
            w.Write(FREQUENCY);
            w.Write(FREQUENCY * CHANNELS * 2);  // byte rate
            w.Write((short)(CHANNELS * 2));     // block align
            w.Write((short)16);                 // bits per sample
            w.Write(new[] { 'd', 'a', 't', 'a' });
            w.Write(dataBytes);
            foreach (float s in SAMPLES)
            {
                w.Write((short)Math.Round(s * 32767f));
            }
        }
    }

    static void Deliver()
    {
        Action[] now = pending.ToArray();
        pending.Clear();
        foreach (Action a in now)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogError("[rare] " + e);
            }
        }
    }
}
