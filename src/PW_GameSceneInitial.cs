using UnityEngine;

/// <summary>
/// The battle scene's camera state: the ship watched while the local one is down.
/// </summary>
public class PW_GameSceneInitial : MonoBehaviour
{
    private static PW_GameSceneInitial _instance;

    /// <summary>
    /// The scene's object, made when the scene has none.
    /// </summary>
    public static PW_GameSceneInitial Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PW_GameSceneInitial>() ?? new GameObject(nameof(PW_GameSceneInitial)).AddComponent<PW_GameSceneInitial>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The ship watched; null when none is.
    /// </summary>
    public PlayerController ObservedPlayer { get; private set; }

    public void Observe(PlayerController player)
    {
        ObservedPlayer = player;
    }

    public void StopObserve()
    {
        ObservedPlayer = null;
    }
}
