// Stand-in for the engine's Canvas and CanvasGroup.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        private float _alpha = 1f;

        // Kept between 0 and 1, as the engine's.
        public float alpha
        {
            get { return _alpha; }
            set { _alpha = Mathf.Clamp01(value); }
        }

        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}
