using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public void SetActive(bool active)
    {
        enabled = active;
    }
}
