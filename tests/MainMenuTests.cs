/*
 * These xUnit tests drive the main menu through the Game harness, using string commands for
 * clicks, keys and waits, and then check player prefs, UI text, shown objects, sounds, audio
 * volume and the loaded scene. Each test starts with a fresh Game, which may be seeded with pref
 * values. It can then restart, or read state through the static helpers Pref, Text, Shown, Find
 * and Mover and the Engine fields. The tests cover the startup order, persisted audio settings,
 * the settings and quit panels, browsing and buying trains, the home button, the train camera path
 * and level selection.
 */
using System;
using UnityEngine;
using Xunit;
using static Game;

public class MainMenuTests
{
    [Fact]
    public void StartSetsUpPrefsAndMenuThenHornThenMusic()
    {
        // The seeded values are MAXLEVEL 13, COINS 100001 and SKILLLEVEL 0. The next assertion
        // expects them to read back as 1, 0 and 1, with Train1 owned and selected.
        var g = new Game(("MAXLEVEL", 13), ("COINS", 100001), ("SKILLLEVEL", 0));
        Assert.Equal((1, 0, 1, 1, 1), (Pref("MAXLEVEL"), Pref("COINS"), Pref("SKILLLEVEL"), Pref("Train1"), Pref("SelectedTrain")));
        Assert.Equal(("0", "1"), (Text("Txt_TopScore"), Text("Txt_SkillLevel")));
        Assert.True(Shown("Btn_SoundOn") && Shown("Btn_MusicOn") && !Shown("Btn_SoundOff"));
        Assert.False(Shown("Btn_BuyTrain") || Shown("Btn_LevelSelection"));
        // The horn plays at once, but the Camera0 music is only expected after 2.5 seconds of
        // waiting.
        Assert.Equal(1, g.Count("sound: HornSound"));
        Assert.Equal(0, g.Count("sound: Camera0"));
        g.Do("wait 2.5");
        Assert.Equal(1, g.Count("sound: Camera0"));
        Assert.True(Find("Camera0").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SoundAndMusicOffAreKeptForTheNextStart()
    {
        // Restart keeps the prefs written by these clicks, so the muted state must survive into
        // the second start.
        var g = new Game().Do("click Btn_SoundOff_Pressed", "click Btn_MusicOff_Pressed");
        Assert.Equal(0, AudioListener.volume);
        g.Restart().Do("wait 3");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("Btn_SoundOff") && Shown("Btn_MusicOff") && !Shown("Btn_MusicOn"));
        Assert.False(Find("Camera0").GetComponent<AudioSource>().isPlaying);
        g.Do("click Btn_SoundOn_Pressed", "click Btn_MusicOn_Pressed");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Find("Camera0").GetComponent<AudioSource>().isPlaying);
        // The slider value 0.46 is expected to become a volume of exactly 0.5.
        g.Do("click ChangeSoundVolume 0.46");
        Assert.Equal(0.5f, AudioListener.volume);
    }

    [Fact]
    public void SettingsPanelOpensAndCloses()
    {
        new Game().Do("click Btn_Settings_Pressed");
        Assert.True(Shown("PanelSettings"));
        new Game().Do("click Btn_Settings_Pressed", "click Btn_SettingsClose_Pressed");
        Assert.False(Shown("PanelSettings"));
    }

    [Fact]
    public void EscapeAsksToQuitAndYesQuits()
    {
        var g = new Game().Do("key Escape");
        Assert.True(Shown("PanelQuit"));
        g.Do("click Btn_QuitNo_Pressed");
        // Choosing No hides the panel without setting Engine.quit. Quitting then takes the Quit
        // button followed by Yes.
        Assert.False(Shown("PanelQuit") || Engine.quit);
        g.Do("click Btn_Quit_Pressed", "click Btn_QuitYes_Pressed");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TrainSelectionBrowsesTrainsAlongTheShowroomPaths()
    {
        new Game().Do("click Btn_TrainSelection_Pressed");
        // The first train is owned from startup, so its panel offers level selection instead of a
        // buy button. The sound buttons are hidden while the showroom is open.
        Assert.True(Shown("PanelsTrainSpecs0") && Shown("Btn_LevelSelection") && !Shown("Btn_BuyTrain") && !Shown("Btn_SoundOn"));
        Assert.Equal("Path2", Mover("Camera2Cover").pathContainer.name);
        new Game().Do("click Btn_TrainSelection_Pressed", "click Btn_Next_Pressed");
        // The second train is unowned, so the buy button appears, priced at 1500, and the camera
        // cover moves along Path3.
        Assert.True(Shown("PanelsTrainSpecs1") && !Shown("PanelsTrainSpecs0") && Shown("Btn_BuyTrain") && !Shown("Btn_LevelSelection"));
        Assert.Equal(("Path3", "1500"), (Mover("Camera2Cover").pathContainer.name, Text("Txt_TrainPrice")));
        var g = new Game().Do("click Btn_TrainSelection_Pressed", "click Btn_Next_Pressed", "click Btn_Next_Pressed", "click Btn_Previous_Pressed");
        Assert.True(Shown("PanelsTrainSpecs1") && !Shown("PanelsTrainSpecs2"));
        // Going back from the third train to the second uses Path4a, not the Path3 used going
        // forward.
        Assert.Equal("Path4a", Mover("Camera2Cover").pathContainer.name);
        g.Do("click Btn_Previous_Pressed", "click Btn_Previous_Pressed");
        Assert.True(Shown("PanelsTrainSpecs0") && Shown("Btn_LevelSelection") && !Shown("Btn_BuyTrain"));

        // The showroom camera's slight turn is mirrored going back and turned again going forward.
        new Game().Do("click Btn_TrainSelection_Pressed", "click Btn_Next_Pressed");
        var camera = Find("Camera2").transform;
        // With the camera turned to a yaw of 345, going back mirrors it to 360 - 345 = 15 while
        // the pitch stays at 10. Going forward again restores 345.
        camera.rotation = Quaternion.Euler(10, 345, 0);
        g.Do("click Btn_Previous_Pressed");
        Assert.Equal((10.0, 15.0), (Math.Round(camera.localEulerAngles.x), Math.Round(camera.localEulerAngles.y)));
        g.Do("click Btn_Next_Pressed");
        Assert.Equal((10.0, 345.0), (Math.Round(camera.localEulerAngles.x), Math.Round(camera.localEulerAngles.y)));
    }

    [Fact]
    public void BuyingTakesThePriceOnlyWhenThereAreCoinsEnough()
    {
        // With 1499 coins against the 1500 price, the purchase is refused: coins and Train2 stay
        // unchanged and only the miss sound plays.
        var g = new Game(("COINS", 1499)).Do("click Btn_TrainSelection_Pressed", "click Btn_Next_Pressed", "click Btn_BuyTrain_Pressed");
        Assert.Equal((1499, 0, "1499"), (Pref("COINS"), Pref("Train2"), Text("Txt_TopScore")));
        Assert.Equal((1, 0), (g.Count("sound: TrainBuyMiss"), g.Count("sound: TrainBuy")));
        Assert.True(Shown("Btn_BuyTrain") && !Shown("Btn_LevelSelection"));

        g = new Game(("COINS", 2000)).Do("click Btn_TrainSelection_Pressed", "click Btn_Next_Pressed", "click Btn_BuyTrain_Pressed");
        // With 2000 coins, buying leaves 2000 - 1500 = 500, which shows in both coin labels, and
        // Train2 is stored as owned.
        Assert.Equal((500, 1, "500", "500"), (Pref("COINS"), Pref("Train2"), Text("Txt_TopScore"), Text("Txt_TopScoreTrainSelect")));
        Assert.Equal(0, g.Count("sound: TrainBuyMiss"));
        Assert.True(!Shown("Btn_BuyTrain") && Shown("Btn_LevelSelection"));
    }

    [Fact]
    public void LevelSelectionButtonSavesTheTrainAndOpensLevelSelection()
    {
        new Game(("COINS", 2000)).Do("click Btn_TrainSelection_Pressed", "click Btn_Next_Pressed", "click Btn_BuyTrain_Pressed", "click Btn_LevelSelection_Pressed");
        // The selected train pref becomes 2, the index of the train just bought.
        Assert.Equal(("LevelSelection", 2), (Engine.scene, Pref("SelectedTrain")));
    }

    [Fact]
    public void HomeReloadsTheMenuAndShareOnlyClicks()
    {
        var g = new Game().Do("click Btn_Share_Pressed", "click Btn_MoreApps_Pressed");
        Assert.Equal(2, g.Count("sound: ButtonClickAudioGO"));
        g.Do("click Btn_TrainSelection_Pressed", "click Btn_Home_Pressed");
        // Two loads are counted, the one at startup and the one caused by Home.
        Assert.Equal(2, g.Count("scene loaded: MainMenu"));
        Assert.True(Shown("Btn_SoundOn") && !Shown("PanelsTrainSpecs0"));
    }

    [Fact]
    public void TrainCameraRidesItsPathUntilEvent1StopsIt()
    {
        new Game().Do("wait 3");
        // After 3 seconds the camera is still heading for waypoint 0 at speed 4. By 8 seconds it
        // has reached waypoint 1 and stopped with speed 0.
        Assert.Equal(("TrainCameraPath1", 0, 4f), (Mover("TrainCamera").pathContainer.name, Mover("TrainCamera").waypoint, Mover("TrainCamera").speed));
        new Game().Do("wait 8");
        Assert.Equal((1, 0f), (Mover("TrainCamera").waypoint, Mover("TrainCamera").speed));
    }

    [Fact]
    public void LevelSelectionStartsOnlyUnlockedLevelsInTheirScenes()
    {
        for (int level = 1; level <= 12; level++)
        {
            // With 12 as the last argument, every level from 1 to 12 loads the scene SceneOf maps
            // it to and sets GameController.LEVEL to match.
            Game.Level(level, false, 12);
            Assert.Equal((SceneOf[level], level), (Engine.scene, GameController.LEVEL));
        }
        // With 3 as the last argument, level 4 stays on LevelSelection, while clicking level 3
        // loads scene_003.
        var g = Game.Level(4, false, 3);
        Assert.Equal("LevelSelection", Engine.scene);
        g.Do("click Btn_Level_Pressed 3");
        Assert.Equal(("scene_003", 3), (Engine.scene, GameController.LEVEL));
    }
}
