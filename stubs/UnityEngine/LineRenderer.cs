// Stand-in for the engine's LineRenderer: its points as plain values, nothing drawn.
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[0];

        public int positionCount
        {
            get { return _positions.Length; }
            set { System.Array.Resize(ref _positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            _positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return _positions[index];
        }
    }
}
