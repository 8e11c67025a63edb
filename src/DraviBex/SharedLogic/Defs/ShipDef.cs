/*
 * Holds one ship's tuning data, loaded either from Unity's serializer or from JSON through
 * Newtonsoft.Json. Most values sit in private fields marked for both serializers and are exposed
 * only through read-only properties, so game code reads them but cannot change them. Turret weapon
 * ids are stored as one comma-separated string and split into an array the first time they are
 * read. A few properties return fixed values and are not backed by data. Both Unity serialization
 * callbacks are empty, so loading needs no extra step.
 */
using System;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace DraviBex.SharedLogic.Defs {
    [Serializable]
    public partial class ShipDef : ISerializationCallbackReceiver {
        /// <summary>
        /// PropertyId and LockerId always return an empty string, IsInShop always returns true and
        /// Type always returns Frigate, whatever the loaded data holds; none of these four is
        /// stored.
        /// </summary>
        public string PropertyId
        {
            get { return ""; }
        }

        public string LockerId
        {
            get { return ""; }
        }

        public bool IsInShop
        {
            get { return true; }
        }

        public ShipBase.ShipDisplaySizeClass Type
        {
            get { return ShipBase.ShipDisplaySizeClass.Frigate; }
        }

        /// <summary>
        /// Header only labels the inspector; the public fields below it are picked up by Unity, and
        /// by Newtonsoft.Json under its default opt-out rules.
        /// </summary>
        [Header("Plain Types")]
        public string Id;
        public string Prefab;
        public int Health;
        public int Speed;
        public float VerticalSpeed;
        public float SonarRadius;
        public float SonarVisualRadius;
        /// <summary>
        /// Private fields carry both SerializeField and JsonProperty so Unity and Newtonsoft.Json
        /// can each fill them, while the getters below expose them without setters.
        /// </summary>
        [SerializeField, JsonProperty] private float _idleInertiaScale;
        [SerializeField, JsonProperty] private float _noiseLevel;
        public float SonarSensitivity;
        [SerializeField, JsonProperty] private float _sonarCorrectionCoef;
        [SerializeField, JsonProperty] private float _sonarWorkingDistance;
        [SerializeField, JsonProperty] private float _minStatusChance;
        [SerializeField, JsonProperty] private UIPlayerControlsPreset.ThrottleStyle _throttleStyle;

        public float IdleInertiaScale
        {
            get { return _idleInertiaScale; }
        }

        public float NoiseLevel
        {
            get { return _noiseLevel; }
        }

        public float SonarCorrectionCoef
        {
            get { return _sonarCorrectionCoef; }
        }

        public float SonarWorkingDistance
        {
            get { return _sonarWorkingDistance; }
        }

        public float MinStatusChance
        {
            get { return _minStatusChance; }
        }

        /// <summary>
        /// Holds all turret weapon ids in one comma-separated string that TurretWeaponIds splits on
        /// demand.
        /// </summary>
        [SerializeField]
        [JsonProperty]
        private string _turretWeaponIds;

        public string[] TurretWeaponIds
        {
            get { return GetTurretWeaponIds(); }
        }

        [SerializeField]
        [JsonProperty]
        private string _ultId;

        public string UltId
        {
            get { return _ultId; }
        }

        [SerializeField]
        [JsonProperty]
        private float _shipMass;

        public float ShipMass
        {
            get { return _shipMass; }
        }

        [SerializeField]
        [JsonProperty]
        private float _baseDrag;

        public float BaseDrag
        {
            get { return _baseDrag; }
        }

        [SerializeField]
        [JsonProperty]
        private float _baseAngDrag;

        public float BaseAngDrag
        {
            get { return _baseAngDrag; }
        }

        [SerializeField]
        [JsonProperty]
        private float _minDrag;

        public float MinDrag
        {
            get { return _minDrag; }
        }

        [SerializeField]
        [JsonProperty]
        private float _maxDrag;

        public float MaxDrag
        {
            get { return _maxDrag; }
        }

        /// <summary>
        /// Stored as an int and widened to float by MaxTorqueX, so the data cannot hold a
        /// fractional value here.
        /// </summary>
        [SerializeField]
        [JsonProperty]
        private int _maxTorqueX;

        public float MaxTorqueX
        {
            get { return _maxTorqueX; }
        }

        [SerializeField]
        [JsonProperty]
        private float _movementOrientEnginePowerMax;

        public float MovementOrientEnginePowerMax
        {
            get { return _movementOrientEnginePowerMax; }
        }

        [SerializeField]
        [JsonProperty]
        private float _movementStability;

        public float MovementStability
        {
            get { return _movementStability; }
        }

        [SerializeField]
        [JsonProperty]
        private float _movementStabilizeSpeed;

        public float MovementStabilizeSpeed
        {
            get { return _movementStabilizeSpeed; }
        }

        public UIPlayerControlsPreset.ThrottleStyle ThrottleStyle
        {
            get { return _throttleStyle; }
        }

        /// <summary>
        /// Both Unity callbacks do nothing; the turret id array is built lazily by
        /// GetTurretWeaponIds instead of after loading.
        /// </summary>
        public void OnBeforeSerialize() {
        }

        public void OnAfterDeserialize() {
        }

        /// <summary>
        /// Split cache, private and without SerializeField or JsonProperty, so neither serializer
        /// stores it.
        /// </summary>
        private string[] _turretWeaponIdsArray;

        private string[] GetTurretWeaponIds() {
            // Splits when the cache is null or empty. For example, "gun_a,gun_b" yields two
            // entries, an empty string yields one empty entry, and spaces around commas are kept.
            // Once the cache is filled, later changes to _turretWeaponIds are not picked up.
            if (_turretWeaponIdsArray == null || _turretWeaponIdsArray.Length == 0) {
                _turretWeaponIdsArray = _turretWeaponIds.Split(',');
            }

            return _turretWeaponIdsArray;
        }
    }
}
