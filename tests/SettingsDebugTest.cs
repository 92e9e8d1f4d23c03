/*
 * Builds the two managers and the debug language button by hand, without starting the game. It
 * checks that each click flips the stored Settings_Debug_Language flag between 0 and 1, and that
 * IsDeviceLanguage answers English while the flag is 1 and Japanese while it is 0, even though the
 * device language is set to Japanese.
 */
using UnityEngine;
using Xunit;

public class SettingsDebugTest : GameTest
{
    [Fact]
    public void DebugLanguageSwitchFlipsTheStoredFlagAndTheDeviceLanguage()
    {
        Language("ja-JP");
        GameObject managers = new GameObject("Managers");
        Manager_Game game = managers.AddComponent<Manager_Game>();
        managers.AddComponent<Manager_Sounds>().se = new AudioClip[] { null, null, AudioClip.Create("se_ui", 4410, 1, 44100, false) };
        GameObject button = new GameObject("Btn_Debug_Language");
        button.AddComponent<Btn_Settings_Debug_Language>();
        Host.Step(0.02f);
        Assert.Equal(0, PlayerPrefs.GetInt("Settings_Debug_Language"));

        Host.Click(button);
        Assert.Equal(1, PlayerPrefs.GetInt("Settings_Debug_Language"));
        Assert.Equal("English", game.IsDeviceLanguage());

        Host.Click(button);
        Assert.Equal(0, PlayerPrefs.GetInt("Settings_Debug_Language"));
        Assert.Equal("Japanese", game.IsDeviceLanguage());
    }
}
