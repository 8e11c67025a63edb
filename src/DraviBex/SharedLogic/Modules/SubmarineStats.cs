namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// An owned submarine's figures. The weapon figures are multipliers of the turret weapons'
    /// damage.
    /// </summary>
    public class SubmarineStats
    {
        public float Health;
        public float Speed;
        public float VerticalSpeed;
        public float TurnSpeed;
        public float SonarRadius;
        public float TorpedoReloadSpeed;
        public float MainWeapon;
        public float SecondWeapon;
    }
}
