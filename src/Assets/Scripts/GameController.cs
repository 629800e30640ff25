using UnityEngine;

//Keeps the state shared by the scenes, and starts a level from the Level Selection scene
public class GameController : MonoBehaviour
{
    //The level being played
    public static int LEVEL = 1;

    //XP gained in the current level
    public static int XP;

    //Speed of the player's train, kept by the level scripts
    public static float moveRefSpeed;

    //Scene of each level (index = level)
    private static readonly string[] LevelScenes = { "", "scene_001", "scene_002", "scene_003", "scene_004", "scene_001", "scene_002",
        "scene_004", "scene_003", "scene_004", "scene_003", "scene_004", "scene_003" };

    public GameObject ButtonClickAudioGO;

    //Starts a level if it is unlocked
    public void Btn_Level_Pressed(int Level)
    {
        //Click SFX..
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        if (Level < 1 || Level > PlayerPrefs.GetInt("MAXLEVEL"))
            return;

        LEVEL = Level;
        Application.LoadLevel(LevelScenes[Level]);
    }
}
