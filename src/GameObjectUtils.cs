using UnityEngine;

public static class GameObjectUtils
{
    /// <summary>
    /// Changes the active state only when it differs, so no enable or disable runs otherwise.
    /// </summary>
    public static void SetActiveFast(this GameObject gameObject, bool active)
    {
        if (gameObject.activeSelf != active)
        {
            gameObject.SetActive(active);
        }
    }
}
