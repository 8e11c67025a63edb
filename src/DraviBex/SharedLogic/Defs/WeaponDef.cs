/*
 * Holds one weapon's settings for both Unity's serializer and Newtonsoft.Json, exposing each
 * stored field through a getter with no setter. Ammo size is kept twice: as a plain int that both
 * serializers read, and as an ObscuredInt that AmmoSize returns. Unity's pre-write callback copies
 * the int into the obscured field. A JSON deserialization hook repeats that copy after loading, so
 * AmmoSize matches the loaded data on either path.
 */
using System;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace DraviBex.SharedLogic.Defs {
    [Serializable]
    public class WeaponDef : ISerializationCallbackReceiver {
        /// <summary>
        /// Every plain field uses the same pairing, SerializeField for Unity and JsonProperty for
        /// Newtonsoft.Json, so both serializers see identical names and values.
        /// </summary>
        [Header("Plain Types")]
        [SerializeField]
        [JsonProperty]
        private string _id;

        public string Id { get { return _id; } }

        [SerializeField]
        [JsonProperty]
        private string _prefabId;

        public string PrefabId { get { return _prefabId; } }

        [SerializeField]
        [JsonProperty]
        private SubSystemControlType _controlType;

        public SubSystemControlType ControlType { get { return _controlType; } }

        [SerializeField]
        [JsonProperty]
        private WeaponShootHandleType _handleType;

        public WeaponShootHandleType HandleType { get { return _handleType; } }

        [SerializeField]
        [JsonProperty]
        private float _damageMultiplier;

        public float DamageMultiplier { get { return _damageMultiplier; } }

        [SerializeField]
        [JsonProperty]
        private float _reloadTime;

        public float ReloadTime { get { return _reloadTime; } }

        [SerializeField]
        [JsonProperty]
        private int _fireRate;

        public int FireRate { get { return _fireRate; } }

        [SerializeField]
        [JsonProperty]
        private float _delayBetweenShots;

        [SerializeField]
        [JsonProperty]
        private int _ammoSize;

        [SerializeField]
        [JsonProperty]
        private int _pjlInBurst;
        [SerializeField]
        [JsonProperty]
        private float _minAimingRadius;
        [SerializeField]
        [JsonProperty]
        private float _maxAimingRadius;
        [SerializeField]
        [JsonProperty]
        private float _aimingDuration;
        [SerializeField]
        [JsonProperty]
        private string _projectileDefId;
        [SerializeField]
        [JsonProperty]
        private float _firingSectorAngle;
        [SerializeField]
        [JsonProperty]
        private float _firingSectorRotation;
        [SerializeField]
        [JsonProperty]
        private bool _useAlternativeAimingSystem;
        [SerializeField]
        [JsonProperty]
        private bool _useSecondaryFirePoints;

        /// <summary>
        /// AmmoSize returns the obscured copy and never reads _ammoSize directly, so callers see
        /// the value from whichever copy ran last.
        /// </summary>
        [Header("Obscured Types")]
        [SerializeField]
        private ObscuredInt _ammoSizeObs;
        public ObscuredInt AmmoSize { get { return _ammoSizeObs; } }

        public int PjlInBurst { get { return _pjlInBurst; } }
        public float DelayBetweenShots { get { return _delayBetweenShots; } }
        public float MinAimingRadius { get { return _minAimingRadius; } }
        public float MaxAimingRadius { get { return _maxAimingRadius; } }
        public float AimingDuration { get { return _aimingDuration; } }
        public string ProjectileDefId { get { return _projectileDefId; } }
        public bool UseAlternativeAimingSystem { get { return _useAlternativeAimingSystem; } }

        public float FiringSectorAngle { get { return _firingSectorAngle; } }
        public float FiringSectorRotation { get { return _firingSectorRotation; } }
        public bool UseSecondaryFirePoints { get { return _useSecondaryFirePoints; } }

        /// <summary>
        /// Unity calls this before writing the object, filling AmmoSize from _ammoSize. JSON loading
        /// sets _ammoSize but not _ammoSizeObs, which has no JsonProperty; OnJsonDeserialized fills it.
        /// </summary>
        public void OnBeforeSerialize() {
            // Converts the int implicitly to ObscuredInt. For example, an _ammoSize of 30 makes
            // AmmoSize return 30 once the asset is written.
            _ammoSizeObs = _ammoSize;
        }

        /// <summary>
        /// Left empty, so on a Unity load _ammoSizeObs keeps its own stored value rather than being
        /// rebuilt from _ammoSize.
        /// </summary>
        public void OnAfterDeserialize() {
        }

        /// <summary>
        /// Newtonsoft.Json calls OnDeserialized methods after it has set every JsonProperty member,
        /// so _ammoSize already holds the loaded value here. Without this hook, AmmoSize would keep
        /// its prior value after a JSON load.
        /// </summary>
        [OnDeserialized]
        private void OnJsonDeserialized(StreamingContext context) {
            _ammoSizeObs = _ammoSize;
        }
    }
}
