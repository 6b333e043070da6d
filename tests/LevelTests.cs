/*
 * Drives Level the way the console does and checks UIScript for each level: start time, reward and
 * objective, sound muting, the countdown, winning, pausing, leaving with load progress, and the
 * steering choice. Prefs, time scale and volume are static and outlive each test, so tests first
 * set the keys and values they read.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// The zero-second frame runs Awake and Start before any command.
    /// </summary>
    static Level Start(int buildIndex, params string[] lines)
    {
        Level level = Level.Load(buildIndex, 2, 1.5f, 4.5f);
        Engine.Frame(0);
        foreach (string line in lines)
            level.Do(line);
        return level;
    }

    static void Shows(Level level, params string[] parts)
    {
        foreach (string part in parts)
            Assert.Contains(part, level.State());
    }

    [Theory]
    [InlineData(4, 70, 200)]
    [InlineData(5, 60, 250)]
    [InlineData(6, 50, 300)]
    [InlineData(7, 45, 300)]
    [InlineData(8, 45, 350)]
    [InlineData(9, 60, 250)]
    [InlineData(10, 70, 300)]
    [InlineData(11, 65, 350)]
    [InlineData(12, 60, 400)]
    [InlineData(13, 60, 400)]
    [InlineData(3, 0, 0)]
    public void LevelStartSetsRewardTimeAndObjective(int buildIndex, int time, int reward)
    {
        PlayerPrefs.SetInt("TotalScore", 0);
        // While the objective dialog is up, timeScale is 0, so five seconds of frame leave the
        // time at its start value.
        Level level = Start(buildIndex, "frame 5");
        Shows(level, "timeScale=0 ", $" time={time} objective=True ", "loading=False");
        // Build index 3 has no level, so time and reward are 0 and no Level- text appears;
        // otherwise index 4 shows Level-1, index 5 Level-2 and so on.
        Assert.Equal(reward > 0, level.State().Contains($"| Level-{buildIndex - 3} ("));
        level.Do("Dia_Success");
        Assert.Equal(reward, PlayerPrefs.GetInt("TotalScore"));
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 1)]
    public void SoundIsMutedUntilSaved(int toggleSounds, float volume)
    {
        PlayerPrefs.SetInt("ToggleSounds", toggleSounds);
        AudioListener.volume = 1;
        Start(4);
        Assert.Equal(volume, AudioListener.volume);
    }

    [Fact]
    public void CountdownRunsOnceTheObjectiveIsDismissedAndFailsBelowZero()
    {
        // After BtnOk the clock runs: 70 - 10.5 leaves 59.5, shown as 59.
        Level level = Start(4, "BtnOk", "frame 10.5");
        Shows(level, "timeScale=1 ", " time=59 objective=False ");
        // Another 60 seconds reaches -0.5, shown as 0, yet the failure only shows on the next
        // frame.
        level.Do("frame 60");
        Shows(level, " time=0 ", "failed=False");
        level.Do("frame 0");
        Shows(level, "timeScale=0 ", "failed=True");
    }

    [Fact]
    public void LevelWonUnlocksAndAddsTheReward()
    {
        PlayerPrefs.SetInt("LockLevels", 0);
        PlayerPrefs.SetInt("TotalScore", 0);
        Level level = Start(5, "BtnOk", "Dia_Success");
        Shows(level, "timeScale=0 ", "pauseButton=False paused=False success=True", "LockLevels=2 TotalScore=250");
        level.Do("Dia_Success");
        Shows(level, "LockLevels=2 TotalScore=500");
        // Prefs carry over into the new level: winning level 4 adds its 200 to the 500 and leaves
        // LockLevels at 2.
        Shows(Start(4, "Dia_Success"), "LockLevels=2 TotalScore=700");
    }

    [Fact]
    public void PauseAndResume()
    {
        Level level = Start(4, "BtnOk", "Btn_Paused");
        Shows(level, "timeScale=0 ", "paused=True");
        level.Do("Btn_Resume");
        Shows(level, "timeScale=1 ", "paused=False");
    }

    [Theory]
    [InlineData("Btn_MainMenu", 2)]
    [InlineData("Btn_Restart", 4)]
    [InlineData("Btn_Next", 3)]
    [InlineData("BtnLevels", 3)]
    public void LeavingTheLevelShowsTheLoadProgress(string button, int scene)
    {
        // As in the countdown test, frame 71 runs the 70-second clock below zero and frame 0 then
        // fails the level before the button is pressed.
        Level level = Start(4, "BtnOk", "frame 71", "frame 0", button);
        // Right after the button the old scene is still active with time scale back at 1; one
        // frame later the fill reads 1, and the frame after that switches to the expected scene.
        Shows(level, "scene=4 timeScale=1 ", "loading=True fill=0 ");
        Assert.True(level.ui.fillImage.gameObject.activeSelf);
        level.Do("frame 0");
        Shows(level, "fill=1 ");
        level.Do("frame 0");
        Shows(level, $"scene={scene} timeScale=1 ");
    }

    [Fact]
    public void SteeringChoice()
    {
        Level level = Start(4);
        // Setting the accelerometer flag first shows that each choice clears it.
        RCC_Settings.instance.useAccelerometerForSteering = true;
        level.Do("OnSteer");
        Shows(level, "steeringWheel=True accelerometer=False");
        RCC_Settings.instance.useAccelerometerForSteering = true;
        level.Do("OnButtons");
        Shows(level, "steeringWheel=False accelerometer=False");
    }
}
