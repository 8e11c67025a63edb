using System;
using Submarines;
using UnityEngine;

/// <summary>
/// The local player's aiming through the camera: it takes the player's ship as it comes into the
/// battle, aims its main weapon with the weapon's aiming system each frame (the lock-on one for a
/// long-range weapon), and measures how far the camera turns.
/// </summary>
public class CameraTargetingControl : MonoBehaviour
{
    /// <summary>
    /// Raised after the camera has taken its final pose for the frame.
    /// </summary>
    public static event Action OnCameraTargetingLateUpdate = delegate { };

    [SerializeField]
    private DefaultAimingSystem _defaultAimingSystem = new DefaultAimingSystem();
    [SerializeField]
    private GuidedWeaponAimingSystem _guidedWeaponAimingSystem = new GuidedWeaponAimingSystem();
    [SerializeField]
    private PlayerTargetingController _targetingController = new PlayerTargetingController();
    [SerializeField]
    private bool _isTrackingTarget;
    private AimingHelper _aimingHelper;
    private WeaponAimingSystem _aimingSystem;
    private PlayerController _player;
    private UIPlayerShipHud _hud;
    private Vector3? _lastForward;

    /// <summary>
    /// The angle in degrees that the camera turned over the last frame.
    /// </summary>
    public float CameraAimingDeltaAngle { get; private set; }

    /// <summary>
    /// Whether the camera follows the player's target; the lead lines are drawn meanwhile.
    /// </summary>
    public bool IsTrackingTarget
    {
        get { return _isTrackingTarget; }
        set { _isTrackingTarget = value; }
    }

    /// <summary>
    /// The system aiming the main weapon; null before the local player's ship comes.
    /// </summary>
    public WeaponAimingSystem AimingSystem
    {
        get { return _aimingSystem; }
    }

    public PlayerTargetingController TargetingController
    {
        get { return _targetingController; }
    }

    public AimingHelper AimingHelper
    {
        get { return _aimingHelper; }
    }

    private void OnEnable()
    {
        PlayerController.GlobalOnPlayerSpawn += OnPlayerSpawn;
        if (PlayerController.GlobalPlayer != null)
        {
            OnPlayerSpawn(PlayerController.GlobalPlayer);
        }
    }

    private void OnDisable()
    {
        PlayerController.GlobalOnPlayerSpawn -= OnPlayerSpawn;
    }

    private void OnPlayerSpawn(PlayerController player)
    {
        if (!player.IsGlobalPlayer() || player == _player)
        {
            return;
        }
        _player = player;
        _aimingSystem = null;
        _targetingController.SetOwner(player);
        _aimingHelper = new AimingHelper();
        _aimingHelper.Initialize(player);
        _hud = player.GetHud();
        _defaultAimingSystem.Setup(player.Ship, _hud, _targetingController, player.Movement, player.TargetableSearcher, _aimingHelper);
        _guidedWeaponAimingSystem.Setup(player.Ship, _hud);
    }

    /// <summary>
    /// The lock-on system for a long-range main weapon, else the default one; a change of weapon
    /// switches them and starts the aim over. The player's scale (a status lowers it) scales the
    /// aim's speed.
    /// </summary>
    private void Update()
    {
        if (_player == null || _player.IsDead() || _player.Ship.MainWeapon == null)
        {
            return;
        }
        WeaponAimingSystem system = _player.Ship.MainWeapon.Turret.SubsystemType == SubSystemType.LONGRANGEWEAPON
            ? (WeaponAimingSystem)_guidedWeaponAimingSystem
            : _defaultAimingSystem;
        if (system != _aimingSystem)
        {
            if (_aimingSystem != null)
            {
                _aimingSystem.OnDisable();
            }
            _aimingSystem = system;
            _aimingSystem.OnEnable();
            if (_hud != null)
            {
                _aimingSystem.OnWeaponChange();
            }
        }
        if (_hud != null)
        {
            // The frames are drawn around the player's target.
            var searcher = _player.TargetableSearcher;
            var target = searcher.HasTarget() ? searcher.CurrentTarget.Vehicle.playerController : null;
            _hud.GetDefaultTargetingHud().CurrentTarget = target;
            _hud.GetGuidedWeaponTargetingHud().CurrentTarget = target;
        }
        _targetingController.Update();
        _aimingSystem.AimingSpeedScale = _player.AimingSpeedScale;
        _aimingSystem.Update();
    }

    private void LateUpdate()
    {
        var forward = transform.forward;
        CameraAimingDeltaAngle = _lastForward.HasValue ? Vector3.Angle(_lastForward.Value, forward) : 0f;
        _lastForward = forward;
        OnCameraTargetingLateUpdate();
    }
}
