namespace PlanetCommanderPlugin.DataTypes
{
    /// <summary>
    /// Speeds in percent of the point per second.
    /// </summary>
    [System.Serializable]
    public class CapturePointParameters
    {
        public float CaptureSpeed;
        public float ReleaseSpeed;
        public float RecaptureSpeed;
    }
}
