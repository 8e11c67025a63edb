using UnityEngine;

public class ShaderValueInterpolator : MonoBehaviour
{
    /// <summary>
    /// Shader values are drawn only; the plain engine draws nothing.
    /// </summary>
    public void DoAnimations()
    {
    }
}
