/*
 * Tests the how-to screen and its settings by driving the game with Run steps and reading sprites,
 * alpha values, PlayerPrefs, ES3 keys, volumes and the log. Most tests begin with OpenSettings,
 * and Restart then checks what survives a new launch. For recording, Wav writes a constant-level
 * WAV that Microphone.wavPath points at, so the recorder reads a known level. FirstSample then
 * reads back the first sample of the file the recorder writes.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The how-to, the settings switches, the debug switches, recording and the child's voice.
/// </summary>
public class SettingsTest : GameTest
{
    /// <summary>The game started, the first launch's tip closed and the how-to opened.</summary>
    void OpenSettings()
    {
        StartGame();
        Run("click Kani", "click Btn_Howto", "wait 0.1");
    }

    static float Alpha(string NAME)
    {
        return Find<Image>(NAME).color.a;
    }

    static float Page()
    {
        // The slide's x offset, with pages 750 apart.
        return GameObject.Find("images").transform.localPosition.x;
    }

    /// <summary>A mono 16-bit WAV of SECONDS at a constant LEVEL (0..1).</summary>
    static string Wav(string PATH, float LEVEL, float SECONDS)
    {
        int n = (int)(44100 * SECONDS);
        using (var w = new BinaryWriter(File.Create(PATH)))
        {
            // A 44-byte header in which the RIFF size is the 36 bytes after it plus 2 bytes per
            // sample.
            w.Write("RIFF".ToCharArray()); w.Write(36 + n * 2); w.Write("WAVEfmt ".ToCharArray());
            // A 16-byte fmt chunk: PCM, one channel, 44100 Hz and 88200 bytes a second (44100
            // samples of 2 bytes).
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(44100); w.Write(88200);
            w.Write((short)2); w.Write((short)16); w.Write("data".ToCharArray()); w.Write(n * 2);
            // Every sample is the same, so LEVEL 0.5 writes 16383 throughout.
            for (int i = 0; i < n; i++) { w.Write((short)(LEVEL * 32767)); }
        }
        return PATH;
    }

    /// <summary>The first sample of a WAV written by the recorder, 0..1.</summary>
    static float FirstSample(string PATH)
    {
        // Offset 44 is the first sample after a plain 44-byte header; 16383 reads back as about
        // 0.5.
        return BitConverter.ToInt16(File.ReadAllBytes(PATH), 44) / 32767f;
    }

    [Fact]
    public void HowtoOpensSlidesBetweenItsSixPagesAndCloses()
    {
        StartGame();
        // Two taps start the crab talking, so the check below can show that opening the how-to
        // stops it.
        Run("click Kani", "click Kani");
        Assert.True(Manager_Sounds.Instance.isSaying);
        Run("click Btn_Howto");
        Assert.True(Manager_Game.Instance.isHowto);
        Assert.False(Manager_Sounds.Instance.isSaying);
        Run("click Btn_ClockMode");
        Assert.True(Controller_Clock.Instance.isClockMode);
        Assert.Equal("ver:" + Application.version, Find<TextMeshProUGUI>("ver_txt").text);

        // Pages sit 750 apart, from 1500 for the first to -2250 for the sixth; two swipes from the
        // opening page end at -750.
        Run("swipe left", "swipe left", "wait 0.5");
        Assert.Equal(-750f, Page());
        // The third of these swipes goes past the last page and leaves the offset at -2250.
        for (int i = 0; i < 3; i++) { Run("swipe left", "wait 0.5"); }
        Assert.Equal(-2250f, Page());
        // Only five steps are needed, so the sixth swipe is held at the first page.
        for (int i = 0; i < 6; i++) { Run("swipe right", "wait 0.5"); }
        Assert.Equal(1500f, Page());

        Run("click Btn_Howto_Close");
        Assert.False(Manager_Game.Instance.isHowto);
        Assert.Null(GameObject.Find("UI_Setting"));
    }

    [Fact]
    public void SwitchesChangeStoreAndShowTheirSettingsAgainAfterARestart()
    {
        Language("ja-JP");
        OpenSettings();
        Run("click Btn_Settings_BGM_Switch", "click Btn_Settings_Speak_Now", "click Btn_Settings_Speak_Close",
            "click Btn_Settings_Speak_Repeat", "click Sign_3", "click Btn_Settings_UserVoice");
        AudioSource bgm = UnityEngine.Object.FindObjectsOfType<AudioSource>().First(s => s.clip != null && s.clip.name == "bgm_main");
        Assert.Equal(0f, Manager_Sounds.Instance.volume.BGM);
        Assert.Equal(0f, bgm.volume);
        Assert.Equal(1, Manager_Game.Instance.isEnableAutoRepeat);
        // Interval sign 3 is stored as index 3 and gives 300 seconds.
        Assert.Equal(300, Manager_Game.Instance.RepeatIntervalSec);
        Assert.Equal(1, Manager_Sounds.Instance.isUsrVoiceActive);
        Assert.Equal(new[] { 0, 0, 0, 1, 3, 1 }, new[] { "isBGM", "Settings_SpeakNow", "Settings_SpeakClose",
            "Settings_SpeakRepeat", "Settings_SpeakIntervalNum", "isUsrVoiceActive" }.Select(k => PlayerPrefs.GetInt(k)));

        // With these settings, a tap plays the hour voice but not the phrases around it.
        Run("click Btn_Howto_Close", "click Kani", "wait 3");
        Assert.Contains(Log, l => l.StartsWith("[audio] voice_hour_"));
        Assert.DoesNotContain("[audio] voice_imawa", Log);
        Assert.DoesNotContain("[audio] voice_dayo", Log);

        Restart();
        Assert.Equal(0f, Manager_Sounds.Instance.volume.BGM);
        Assert.Equal(300, Manager_Game.Instance.RepeatIntervalSec);
        Run("click Kani", "click Btn_Howto", "wait 0.1");
        // Alpha 1 marks a switch that is on or the chosen interval; alpha 0 marks one that is off
        // or not chosen.
        Assert.Equal(new[] { 0f, 0f, 0f, 1f, 0f, 0f, 0f, 1f, 1f }, new[] { "Sign_BGM_Switch", "Sign_SpeakNow", "Sign_SpeakClose",
            "Sign_SpeakRepeat", "Sign_0", "Sign_1", "Sign_2", "Sign_3", "Sign_UserVoice" }.Select(Alpha));
    }

    [Fact]
    public void DebugLanguageGivesEnglishTextsOnTheNextLoadAndDeletePrefsClearsTheSaves()
    {
        Language("ja-JP");
        OpenSettings();
        Run("click Btn_Settings_Debug_Language");

        // The switch shows its effect after the restart, when the English texts and sprites load.
        Restart();
        Assert.Equal("You can record\nyour voices\nin 'settings'.", Find<TextMeshProUGUI>("TimeDisp/text_time_e").text);
        Assert.Equal("btn_howto_e", Find<Image>("Btn_Howto").sprite.name);
        Run("click Kani", "click Btn_Howto");
        Assert.Equal("howto_e_2", Find<Image>("image2").sprite.name);

        // A save is put in place so the delete can be seen to remove ES3 keys as well as
        // PlayerPrefs.
        ES3.Save("ScoreRecord", new int[4, 3, 2]);
        Run("click Btn_Settings_Debug_DeletePrefs");
        Assert.False(PlayerPrefs.HasKey("Settings_Debug_Language"));
        Assert.False(ES3.KeyExists("ScoreRecord"));

        // Cleared for good: the next launch is a first launch again, in the device's language.
        Restart();
        Assert.Equal("Japanese", Manager_Game.Instance.IsDeviceLanguage());
        Assert.StartsWith("ボクを ながくおすと", Find<TextMeshProUGUI>("TimeDisp/text_time").text);
    }

    [Fact]
    public void RecordingSavesThePhraseFromTheMicrophoneAndPlaysItBack()
    {
        // The recorder reads this 4-second WAV at level 0.5; the finally block clears the path so
        // later tests don't use it.
        Microphone.wavPath = Wav(Path.Combine(SaveDir, "mic_loud.wav"), 0.5f, 4);
        try
        {
            OpenSettings();
            // The list holds one node per voice text plus one other child.
            Assert.Equal(Controller_UserVoiceList.Instance.voiceText.Length, GameObject.Find("Content").transform.childCount - 1);
            Run("click VoiceNode_3");
            Controller_Popup_Record popup = Controller_Popup_Record.Instance;
            Assert.Equal("1じ", popup.Txt_Target.text);
            Assert.Equal("Record", popup.Txt_BtnRecord.text);

            // Playing before anything has been recorded gives the error sound.
            Run("click Btn_PlayRecorded");
            Assert.Equal("[audio] se_error", Log.Last());
            Assert.Equal("btn_play_not_exist", popup.image_BtnPlay.sprite.name);

            Run("click Btn_Record", "wait 1.5");
            // The meter reads about 50 for the 0.5 level.
            Assert.InRange(HealthBarSheartsSlider.Instance.currentHp, 45f, 55f);
            Run("wait 2");
            string file = Path.Combine(SaveDir, "UserVoice_J_3.wav");
            // Once the take ends, the file holds the microphone's 0.5 level.
            Assert.Equal(0.5f, FirstSample(file), 2);
            Assert.Equal("btn_play_play", popup.image_BtnPlay.sprite.name);
            Assert.Equal("node_play", Find<Image>("VoiceNode_3/Btn_Play").sprite.name);

            Run("click Btn_PlayRecorded");
            Assert.Equal("[audio] UserVoice_J_3", Log.Last());
            Assert.Equal("btn_play_stop", popup.image_BtnPlay.sprite.name);
            // After 3.2 seconds playback has ended and the play sprite is back.
            Run("wait 3.2");
            Assert.Equal("btn_play_play", popup.image_BtnPlay.sprite.name);

            // A second, shorter recording at half the volume replaces the first and is the one played.
            Run("type RecordVolume 0.5", "click Btn_Record", "wait 1", "click Btn_Record", "wait 0.5");
            Assert.Equal(0.25f, FirstSample(file), 2);
            Run("click Btn_PlayRecorded");
            Assert.InRange(Controller_Recording.Instance.currentAsrc.clip.length, 0.9f, 1.1f);

            Restart();
            Run("click Kani", "click Btn_Howto", "click VoiceNode_3");
            // The slider keeps its value of 0.5 across the restart.
            Assert.Equal(0.5f, Find<Slider>("RecordVolume").value);
        }
        finally
        {
            Microphone.wavPath = null;
        }
    }

    [Fact]
    public void TheChildsVoiceReplacesTheRecordedPartsOnlyWhileSwitchedOn()
    {
        Language("ja-JP");
        // A recording for the first phrase is in place before the game starts.
        Wav(Path.Combine(SaveDir, Controller_UserVoiceList.FILE_PREFIX + "0.wav"), 0.5f, 1);
        OpenSettings();
        Run("click Btn_Settings_UserVoice", "click Btn_Howto_Close", "click Kani", "wait 5");
        // The recorded file takes the place of voice_imawa, while voice_dayo still plays.
        Assert.Contains("[audio] UserVoice_J_0", Log);
        Assert.DoesNotContain("[audio] voice_imawa", Log);
        Assert.Contains("[audio] voice_dayo", Log);

        Log.Clear();
        // Switching the child's voice off again brings back the built-in voice.
        Run("click Btn_Howto", "click Btn_Settings_UserVoice", "click Btn_Howto_Close", "click Kani", "wait 5");
        Assert.Contains("[audio] voice_imawa", Log);
        Assert.DoesNotContain("[audio] UserVoice_J_0", Log);
    }
}
