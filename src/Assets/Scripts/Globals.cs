//Names and indexes shared by the scripts
public static class Globals
{
    //Positions of the train camera in TrainCameraMovement
    public enum CameraPostions { X1, X2 }

    //Trains in the showroom, numbered as the SelectedTrain pref
    public enum TrainType { TrainType1 = 1, TrainType2, TrainType3, TrainType4, TrainType5, TrainType6, TrainType7 }

    //Scenes, named as they are loaded
    public enum GameScreens { MainMenu, LevelSelection }

    //Which GUI the main menu shows
    public enum SceneStates { MainMenu, TrainSelection }

    //Indexes into MainMenu.MainMenuObjs
    public enum MainMenuObjs { SoundOn, SoundOff, MusicOn, MusicOff }

    //Values of the SOUND and MUSIC prefs
    public enum SoundMusicOnOff { Off, On }
}
