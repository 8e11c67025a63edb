/*
 * Awake makes the latest component to wake the static instance, exposing its Scene.
 */
using UnityEngine;

public class UOW_Scene : MonoBehaviour
{
    public enum SceneType
    {
        BASE
    }

    public static UOW_Scene instance;

    public SceneType Scene;

    private void Awake()
    {
        instance = this;
    }
}
