using UnityEngine;

/// <summary>
/// Holds the parts of the running scene that register themselves, so scripts can reach each other.
/// </summary>
public class GameController : Singleton<GameController>
{
    public LevelManager L_Manager;
    public AutoTyping A_Typing;
    public GameSceneController GS_Controller;
    public LevelContol levelControl;
    public SoundControl soundControl;
    public MainMenu_Controller MM_Controller;
    public WeaponBehavior weaponBehave;
}
