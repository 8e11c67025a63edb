using Content.Source.Bots;
using UnityEngine;

/// <summary>
/// The ship's drive: the thrust, gear, turn and climb asked of it. Speeds are the body's, plain
/// values that nothing here changes.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    private const int MaxTransmission = 3;

    private Rigidbody _rigidbody;
    private BotBehaviour _botBehaviour;

    /// <summary>
    /// Forward thrust from -1 (full reverse) to 1.
    /// </summary>
    public float ThrusterValue { get; private set; }

    /// <summary>
    /// The gear: 0 stopped, up to 3.
    /// </summary>
    public int Transmission { get; private set; }

    /// <summary>
    /// The turn asked for: -1 left, 1 right.
    /// </summary>
    public float StrafeValue { get; private set; }

    /// <summary>
    /// The climb asked for: 1 up, -1 down.
    /// </summary>
    public float UpValue { get; private set; }

    /// <summary>
    /// How fast the ship turns.
    /// </summary>
    public float AngularSpeed
    {
        get { return _rigidbody != null ? _rigidbody.angularVelocity.magnitude : 0f; }
    }

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        // A bot drives through its behaviour's turn and climb.
        _botBehaviour = GetComponent<BotBehaviour>();
        if (_botBehaviour != null)
        {
            _botBehaviour.MovementStrafeChanged += OnStrafeChanged;
            _botBehaviour.MovementUpChanged += OnUpChanged;
        }
    }

    private void OnDestroy()
    {
        if (_botBehaviour != null)
        {
            _botBehaviour.MovementStrafeChanged -= OnStrafeChanged;
            _botBehaviour.MovementUpChanged -= OnUpChanged;
        }
    }

    private void OnStrafeChanged(float value)
    {
        StrafeValue = value;
    }

    private void OnUpChanged(float value)
    {
        UpValue = value;
    }

    public void SetActive(bool active)
    {
        enabled = active;
    }

    public void SetThrusterValue(float value)
    {
        ThrusterValue = Mathf.Clamp(value, -1f, 1f);
    }

    public void TransmissionUp()
    {
        Transmission = Mathf.Min(Transmission + 1, MaxTransmission);
    }

    /// <summary>
    /// The share of full speed asked for: the thrust, none while the drive is off.
    /// </summary>
    public float GetMovementCoef()
    {
        return enabled ? ThrusterValue : 0f;
    }

    /// <summary>
    /// The ship's velocity as its body reports it.
    /// </summary>
    public Vector3 GetApproximateVelocity()
    {
        return _rigidbody != null ? _rigidbody.velocity : Vector3.zero;
    }
}
