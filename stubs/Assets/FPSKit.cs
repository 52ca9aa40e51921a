// Stand-in for the FPS kit's player, health label and weapon: the player's hit points, a label that
// shows them, and the weapon's zoom, which registers itself with GameController.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100f;
}

public class HealthText : MonoBehaviour
{
    FPSPlayer player;

    void Start()
    {
        player = FindObjectOfType<FPSPlayer>();
    }

    void Update()
    {
        if (player) GetComponent<GUIText>().text = "Health " + player.hitPoints;
    }
}

public class WeaponBehavior : MonoBehaviour
{
    public float zoomFOV = 20f;

    void Start()
    {
        Singleton<GameController>.Instance.weaponBehave = this;
    }
}
