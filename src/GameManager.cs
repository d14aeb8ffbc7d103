using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The scene's one game manager, reached through its static calls: it keeps the door and ends the
/// game when the player wins.
/// </summary>
public class GameManager : MonoBehaviour
{
    public UnityEvent onPlayerWon;

    private static GameManager instance;
    private Door door;

    private void Awake()
    {
        instance = this;
    }

    public static void RegisterDoor(Door door)
    {
        instance.door = door;
    }

    public static void PlayerWon()
    {
        instance.door.Open();
        instance.onPlayerWon?.Invoke();
    }
}
