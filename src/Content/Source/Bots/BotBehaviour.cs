/*
 * Drives a bot-controlled player. On its throttled update frames it picks a movement role,
 * requests a grid path to that role's target, and turns either the path or an attack target in
 * range into strafe, vertical and thruster inputs. PerformMovement is the entry point. It calls
 * UpdateRole, which may change the movement type through an RPC, then UpdatePath, which asks the
 * current movement behaviour for a target and queues an asynchronous pathfind whose callback
 * stores the result in PathNEW. Nodes at the head of the stored path are marked inaccessible on
 * the shared grid and released again when the path is reset, trimmed or re-requested. Strafe and
 * up values go out through events, while thrust goes straight to PlayerMovement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Content.Source.Bots;
using Content.Source.Bots.ConcreteBots;
using DraviBex.SharedLogic.Defs;
using DraviBex.Utils;
using Photon;
using Sirenix.OdinInspector;
using Submarines;
using UnityEngine;
using UnityEngine.Serialization;
using Dodgeball.Photon.Room;

namespace Content.Source.Bots
{
    public class BotBehaviour : RegistredPunBehaviour
    {
        private PlayerController _player;

        /// <summary>
        /// Resolves the PlayerController lazily and caches it. Until this getter has run, _player
        /// stays null, so ShouldUpdateRole and UpdateRole treat the bot as not ready.
        /// </summary>
        public PlayerController Player
        {
            get
            {
                if (_player == null)
                {
                    _player = GetComponent<PlayerController>();
                }

                return _player;
            }
        }

        private PlayerMovement _playerMovement;
        private Rigidbody _rigidbody;

        
        [SerializeField] private BotBehaviourHolder _botBehaviourHolder;

        [SerializeField, DisableInNonPrefabs]
        private BotMovementType _botMovementType;

        [ShowInInspector, HideInPrefabAssets]
        public BotMovementType BotMovementType
        {
            get => _botMovementType;
            // Setting the current value does nothing. Offline a new value is applied directly.
            // Online it is sent by RPC to all clients, this one included, so the stored value only
            // changes when the RPC arrives.
            set
            {
                if (value == _botMovementType) return;
                if (PhotonNetwork.offlineMode)
                {
                    SetBotMovementType(value);
                    return;
                }

                photonView.RPC(nameof(SetBotMovementType), PhotonTargets.All, value);
            }
        }

        /// <summary>
        /// Runs on every client: it stores the type, swaps in a fresh copy of the matching
        /// behaviour from the holder, and resets the path so the new behaviour plans from scratch.
        /// </summary>
        [PunRPC]
        private void SetBotMovementType(BotMovementType botMovementType)
        {
            _botMovementType = botMovementType;
            CurrentBotMovementBehaviour = _botBehaviourHolder.GetMovementBehaviourByType(_botMovementType);
            ResetPath();
        }

        private BotMovementBehaviour _botMovementBehaviour;
        /// <summary>
        /// Fetched lazily from the holder, which hands out a shallow copy, so state the behaviour
        /// changes, such as its priority, belongs to this bot alone. It stays null if the holder
        /// has no entry for the type.
        /// </summary>
        private BotMovementBehaviour CurrentBotMovementBehaviour
        {
            get => _botMovementBehaviour != null
                ? _botMovementBehaviour
                : _botMovementBehaviour = _botBehaviourHolder.GetMovementBehaviourByType(BotMovementType);
            set => _botMovementBehaviour = value;
        }

        private BotMovementBehaviourSwitcher _botMovementBehaviourSwitcher;

        /// <summary>
        /// Lazily fetched per-bot copy of the switcher that matches the level range, or null when
        /// no range matches.
        /// </summary>
        private BotMovementBehaviourSwitcher CurrentBotMovementBehaviourSwitcher
        {
            get => _botMovementBehaviourSwitcher != null
                ? _botMovementBehaviourSwitcher
                : _botMovementBehaviourSwitcher = _botBehaviourHolder.GetMovementBehaviourSwitcher();
            set => _botMovementBehaviourSwitcher = value;
        }

        
        private float _botMovementStrafe;
        public event Action<float> MovementStrafeChanged;

        /// <summary>
        /// Write-only: every assignment raises MovementStrafeChanged, even when the value is
        /// unchanged.
        /// </summary>
        private float BotMovementStrafe
        {
            set
            {
                _botMovementStrafe = value;
                MovementStrafeChanged?.Invoke(_botMovementStrafe);
            }
        }
        /// <summary>
        /// Largest angular and linear speeds observed so far. MoveByPath divides one by the other
        /// to size its braking distance. They only ever grow.
        /// </summary>
        private float _maxAngular;
        private float _maxVelocity;

        private float _botMovementUp;
        public event Action<float> MovementUpChanged;
        private float BotMovementUp
        {
            set
            {
                _botMovementUp = value;
                MovementUpChanged?.Invoke(_botMovementUp);
            }
        }


        [HideInInspector] public uint PathUpdateGroupId;
        /// <summary>
        /// Seconds between forced path refreshes and between role checks. Both timers advance by
        /// Time.deltaTime in PerformMovement.
        /// </summary>
        [SerializeField] float _targetUpdateTimer = 15f;
        [SerializeField] float _roleUpdateTimer = 15f;
        /// <summary>
        /// Starts above _targetUpdateTimer so the first UpdatePath requests a path at once;
        /// ResetPath restores it for the same reason.
        /// </summary>
        private float _aiPositionUpdateTimer = 999f;
        private float _aiRoleUpdateTimer;

        private List<Node> _pathNEW = new List<Node>();
        private bool _targetInWeaponRange;
        private bool _shouldUpdatePath;
        /// <summary>
        /// False while a pathfind request is outstanding. UpdatePath sends no new request until the
        /// callback or an early exit sets it back to true.
        /// </summary>
        private bool _pathReturned = true;
        /// <summary>
        /// False for the global player, when no game mode exists, or in the NoBattle mode.
        /// </summary>
        private bool ShouldUpdateRole => _player != null && !_player.IsGlobalPlayer() && GameMode.instance != null && GameMode.instance.GetCurrentMode() != GameModeType.NoBattle;

        private void Awake()
        {
            _rigidbody = GetComponent<Rigidbody>();
            _playerMovement = GetComponent<PlayerMovement>();
            if (PhotonNetwork.offlineMode)
            {
                BotMovementStrafe = 0;
                _playerMovement.TransmissionUp();
            }
        }

        /// <summary>
        /// Spreads bot work over fixed steps: the step count modulo 15 must equal
        /// PathUpdateGroupId. With fixedTime 1.0 and fixedDeltaTime 0.02 the step is 50, and 50 %
        /// 15 = 5, so only bots in group 5 update; an id of 15 or more never matches.
        /// </summary>
        public bool ShouldUpdate()
        {
            return PathUpdateGroupId == Mathf.RoundToInt(Time.fixedTime / Time.fixedDeltaTime) % 15;
        }

        private List<Node> PathNEW
        {
            get => _pathNEW;
            // Assigning a path marks at most its first four nodes as not path-accessible on the
            // grid. The loop just yields i = min(Count, 4), so a two-node path reserves two nodes
            // and an empty one reserves none.
            set
            {
                _pathNEW = value;

                int i = 0;
                for (; i < _pathNEW.Count; i++)
                    if (i >= 4)
                        break;

                GridBase.instance.ChangeNodesPathAccessibility(_pathNEW.GetRange(0, i), false);
            }
        }

        /// <summary>
        /// Also zeroes the role timer and maxes the path timer, so the next update refreshes the
        /// path while the role waits a full _roleUpdateTimer.
        /// </summary>
        public void ResetPath()
        {
            // Releases the nodes held by the path before clearing the list in place.
            GridBase.instance.ChangeNodesPathAccessibility(PathNEW, true);
            PathNEW.Clear();
            _pathReturned = true;
            _shouldUpdatePath = true;
            _aiPositionUpdateTimer = 999f;
            _aiRoleUpdateTimer = 0;
        }

        private Color _pathColor = Color.white;
        /// <summary>
        /// Only the owning client re-evaluates the role, and only after _roleUpdateTimer seconds.
        /// The assignment goes through the BotMovementType setter, so a changed type is broadcast
        /// and resets the path.
        /// </summary>
        private void UpdateRole()
        {
            if (!ShouldUpdateRole || _aiRoleUpdateTimer < _roleUpdateTimer ||
                CurrentBotMovementBehaviourSwitcher == null ||
                _player == null || _player.CurrentBotBehaviour == null ||
                !_player.IsMine())
                return;

            
            var botMovementType = CurrentBotMovementBehaviourSwitcher.GetMovementType(_player);
            
            BotMovementType = botMovementType;
            _aiRoleUpdateTimer = 0;
        }

        public ShipBase Target;
        public bool TargetInWeaponRange
        {
            get => _targetInWeaponRange;
            set => _targetInWeaponRange = value;
        }
        /// <summary>
        /// Requests a new path when the refresh interval has passed or a reset asked for one, but
        /// never while the previous request is still pending. The interval restarts even when a
        /// pending request causes the step to be skipped.
        /// </summary>
        private void UpdatePath()
        {
            if (_aiPositionUpdateTimer >= _targetUpdateTimer)
            {
                _shouldUpdatePath = true;
            }

            if (_shouldUpdatePath)
            {
                if (_pathReturned)
                {
                    _pathReturned = false;
                    GetPath();
                }

                _aiPositionUpdateTimer = 0;
                _shouldUpdatePath = false;
            }
        }

        /// <summary>
        /// Turns in place toward the attack target on the horizontal plane. The cross product's y
        /// is the sine of the signed yaw error, so |angle| &gt; 0.3 means roughly more than 17
        /// degrees off. A negative dot means the target is behind, where the sine alone can be
        /// small. Vertical input and thrust are zeroed so the bot holds position while aiming.
        /// </summary>
        private void RotateToAttackTarget()
        {
            if (Target != null)
            {
                Vector3 targetPosition = Target.transform.position;
                targetPosition.y = transform.position.y;
                var directionToTarget = (targetPosition - transform.position).normalized;

                float angle = Vector3.Cross(transform.forward, directionToTarget).y;
                float result = Vector3.Dot(transform.forward, directionToTarget);



                if (Mathf.Abs(angle) > 0.3f || result < 0)
                {
                    BotMovementStrafe = Mathf.Sign(angle);
                }
                else
                {
                    BotMovementStrafe = 0;
                }
                ShowPath(targetPosition);
            }
            else
            {
                BotMovementStrafe = 0;
            }
            BotMovementUp = 0;
            _playerMovement.SetThrusterValue(0);
        }

        /// <summary>
        /// Work only happens on this bot's update-group frames. Offline, bots other than the global
        /// player stop after the role check and get no path or steering from here. Exactly one of
        /// the two branches runs: aiming when the target is in weapon range and the priority is
        /// Attack, path following otherwise.
        /// </summary>
        public void PerformMovement()
        {
            _aiPositionUpdateTimer += Time.deltaTime;
            _aiRoleUpdateTimer += Time.deltaTime;
            bool sideMoveIsSet = false;
            if (ShouldUpdate())
            {
                UpdateRole();

                if (PhotonNetwork.offlineMode && !Player.IsGlobalPlayer())
                    return;

                UpdatePath();
                if (!TargetInWeaponRange || CurrentBotMovementBehaviour.CurrentBehaviourPrioritet !=
                    BotMovementBehaviour.BehaviourPrioritet.Attack)
                {
                    MoveByPath();
                    sideMoveIsSet = true;
                }
                if (!sideMoveIsSet && TargetInWeaponRange && CurrentBotMovementBehaviour.CurrentBehaviourPrioritet ==
                    BotMovementBehaviour.BehaviourPrioritet.Attack)
                {
                    RotateToAttackTarget();
                }
            }
        }

        /// <summary>
        /// Vector3.zero means no target throughout. The tutorial checkpoint wins for the global
        /// player while the tutorial is needed; otherwise the movement behaviour supplies the
        /// target. With a target, the old path's nodes are released before the new request. Without
        /// one, the request ends at once so the next update can retry.
        /// </summary>
        private void GetPath()
        {
            Vector3 targetPosition = Vector3.zero;
            Vector3 emptyVector = Vector3.zero;
            if (Player.IsGlobalPlayer() && TutorialManager.NeedTutorial)
            {
                var checkpoint = TagRegistry.GetObjectByTag("tutorial_checkpoint_2");

                if (checkpoint != null)
                {
                    targetPosition = checkpoint.transform.position;
                }
            }

            if (targetPosition == emptyVector)
            {
                targetPosition = CurrentBotMovementBehaviour.GetTarget(this);
            }

            if (targetPosition != emptyVector)
            {
                GridBase.instance.ChangeNodesPathAccessibility(PathNEW, true);
                GetPathToPosition(targetPosition);
            }
            else
            {
                Debug.LogWarning("wtf??");
                _pathReturned = true;
            }
        }

        /// <summary>
        /// An unwalkable target node is replaced with the nearest walkable one. A null node passes
        /// through, and GetPathToNode then ends the request.
        /// </summary>
        private void GetPathToPosition(Vector3 targetPos)
        {
            var targetNode = GridBase.instance.FindNodeByPosition(targetPos);

            if (targetNode != null && !targetNode.isWalkable)
                targetNode = GridBase.instance.FindClosestWalkable(targetNode, targetPos);

            GetPathToNode(targetNode);
        }

        /// <summary>
        /// Starts from the node under the bot, moved to the nearest walkable node if needed. Each
        /// early exit sets _pathReturned so UpdatePath is not blocked for good. A target equal to
        /// the start node counts as nothing to do. The pathfind result arrives later through the
        /// callback.
        /// </summary>
        private void GetPathToNode(Node targetNode)
        {
            var currentNode = GridBase.instance.FindNodeByPosition(transform.position);

            if (currentNode == null)
            {
                Debug.LogWarning("No currentNode??" + name, this);

                _pathReturned = true;
                return;
            }
            if (!currentNode.isWalkable)
            {
                currentNode = GridBase.instance.FindClosestWalkable(currentNode, currentNode.worldPosition);

                if (currentNode == null)
                {
                    Debug.LogWarning("No walkable currentNode??" + name, this);
                    _pathReturned = true;
                    return;
                }
            }

            if (targetNode != null && targetNode != currentNode)
            {
                PathfindMaster.GetInstance().RequestPathfind(currentNode, targetNode, (List<Node> p, long ticks, Color color) =>
                {
                    UpdatePathList(p);
                });
            }
            else
            {
                Debug.LogWarning("wtf222??");
                _pathReturned = true;
            }
        }

        /// <summary>
        /// Keeps the current path unless it is empty or has 10 nodes or fewer, the new one has 10
        /// nodes or fewer, or the two end points lie more than 140 units apart. So a long path is
        /// not swapped for another long one that ends nearby. Example: both have 20 nodes and their
        /// ends are 50 apart, so the old path stays.
        /// </summary>
        private void UpdatePathList(List<Node> path)
        {
            if (!PathNEW.Any() || PathNEW.Count <= 10 ||
                path.Count <= 10 ||
                (
                    PathNEW.Count > 10 && path.Count > 10 &&
                    Vector3.Distance(PathNEW.Last().worldPosition, path.Last().worldPosition) > 140
                ))
            {
                PathNEW = path;
            }

            // Any result, an empty one too, ends the request, so a later update can ask again.
            _pathReturned = true;
        }

        /// <summary>
        /// Steers toward a waypoint a little ahead. With more than 10 nodes it first drops nodes
        /// already passed, then aims at index min(Count, 3) - 1: 1 node gives index 0, 2 nodes give
        /// 1, and 3 or more give 2.
        /// </summary>
        private void MoveByPath()
        {
            Node node = null;

            if (PathNEW.Count > 10)
                RemoveCurrentNodeFromPath();

            if (PathNEW.Count > 0)
                node = PathNEW[Mathf.Clamp(PathNEW.Count, 1, 3) - 1];

            if (node != null)
            {
                ShowPath(node.worldPosition);
                float BotYOffset = (node.worldPosition.y - transform.position.y);

                float UpValue = 0;
                // A height gap beyond 10 units either way asks to climb or dive; within that band
                // the vertical input is zero.
                if (BotYOffset > 10f)
                {
                    UpValue = 1f;
                }
                else if (BotYOffset < -10f)
                {
                    UpValue = -1f;
                }

                BotMovementUp = UpValue;
                var targetPosition = node.worldPosition;
                targetPosition.y = transform.position.y;
                var directionToTarget = (targetPosition - transform.position).normalized;

                float angle = Vector3.Cross(transform.forward, directionToTarget).y;

                if (_rigidbody.angularVelocity.magnitude > _maxAngular)
                    _maxAngular = _rigidbody.angularVelocity.magnitude;

                if (_rigidbody.velocity.magnitude > _maxVelocity)
                    _maxVelocity = _rigidbody.velocity.magnitude;

                var result = Vector3.Dot(transform.forward, directionToTarget);

                // Off by more than about 6 degrees (sine 0.1) or facing away: strafe toward the
                // waypoint and throttle by distance.
                if (Mathf.Abs(angle) > 0.1f || result < 0)
                {
                    // side acceleration
                    BotMovementStrafe = Mathf.Sign(angle);

                    // Braking distance is max speed over max turn rate, and progress01 grows from
                    // 0 to 1 as the waypoint moves from abeam to straight behind. Example: speeds
                    // 20 and 2 give 10. With the waypoint behind, under 20 units the thrust is 0,
                    // from 20 to 40 it is 0.5, and farther it is 1. A sharp turn (|angle| > 0.5)
                    // reverses at -0.5 instead.
                    float brakingCoef = _maxVelocity / _maxAngular;
                    float distToWaypoint = (transform.position - node.worldPosition).magnitude;
                    float progress01 = Mathf.Clamp01(-result);
                    if (distToWaypoint < brakingCoef * (1f + progress01))
                    {
                        _playerMovement.SetThrusterValue(Mathf.Abs(angle) > 0.5 ? -0.5f : 0f);
                    }
                    else if (distToWaypoint > brakingCoef && distToWaypoint < brakingCoef * (3f + progress01))
                    {
                        _playerMovement.SetThrusterValue(Mathf.Abs(angle) > 0.5 ? -0.5f : 0.5f);
                    }
                    else
                    {
                        _playerMovement.SetThrusterValue(Mathf.Abs(angle) > 0.5 ? -0.5f : 1);
                    }
                }
                else
                {
                    BotMovementStrafe = 0;
                    _playerMovement.SetThrusterValue(1);
                }
            }
            else
            {
                _playerMovement.SetThrusterValue(0);
                BotMovementStrafe = 0;
                BotMovementUp = 0;
            }
            _playerMovement.GetMovementCoef();
        }

        [SerializeField] bool _debugShowPath = false;

        /// <summary>
        /// Debug only. It picks a per-bot colour once, with white meaning not yet chosen: random
        /// blue shades for team 0 and red shades otherwise. It then draws a line to the next point
        /// and the stored path.
        /// </summary>
        private void ShowPath(Vector3 nextPosition)
        {
            if (_debugShowPath)
            {
                if (_pathColor == Color.white)
                {
                    if (Player.GetTeam() == 0)
                    {
                        _pathColor = new Color(0f, 0f, UnityEngine.Random.Range(0.5f, 1f));
                    }
                    else
                    {
                        _pathColor = new Color(UnityEngine.Random.Range(0.5f, 1f), 0f, 0f);
                    }
                }

                Debug.DrawLine(transform.position, nextPosition, Color.yellow);
                GridBase.instance.ShowPath(PathNEW, 1, _pathColor);
            }
        }

        /// <summary>
        /// Drops every node that comes before the bot's current node in the list, releasing each on
        /// the grid. The loop walks a copy because PathNEW shrinks as it goes. If the bot's node is
        /// not on the path, nothing is removed.
        /// </summary>
        private void RemoveCurrentNodeFromPath()
        {
            var currentNode = GridBase.instance.FindNodeByPosition(transform.position);
            if (PathNEW.Contains(currentNode))
            {
                var path2 = new List<Node>(PathNEW); 
                for (int i = 0; i < path2.Count; i++)
                {
                    if (path2[i] == currentNode)
                    {
                        break;
                    }

                    GridBase.instance.ChangeNodesPathAccessibility(PathNEW.GetRange(0, 1), true);
                    PathNEW.RemoveAt(0);
                }
            }
        }
    }
}
