/*
 * Lists one icon per player, either on the local player's team or on the opposing side, as chosen
 * by _myTeam. The global spawn and destroy events add and remove icons keyed by player. Update
 * recolours the icons every frame to mark dead players.
 */
using System.Collections.Generic;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using DraviBex.SharedLogic.Modules;
using TMPro;
using UnityEngine;
using UOW;
using IServerModule = DraviBex.SharedLogicClient.IServerModule;

namespace Submarines
{
    internal partial class UITeamPanel : MonoBehaviour
    {
        private SpritesDatabase _spriteDatabase;
        [SerializeField]
        private bool _myTeam;
        private readonly Dictionary<PlayerController, UITeammateIcon> _teammates = new Dictionary<PlayerController, UITeammateIcon>();
        [SerializeField]
        private GameObject _teammatePrefab;
        [UnityDI.Dependency]
        private DraviBex.SharedLogic.Definitions _definitions;
        [SerializeField]
        private Color _allyColor = Color.green;
        [SerializeField]
        private Color _enemyColor = Color.red;
        [SerializeField]
        private Color _deadColor = Color.gray;
        [SerializeField]
        private Color _bigColor = Color.white;

        /// <summary>
        /// Resolved from the container on first use and cached after that.
        /// </summary>
        private SpritesDatabase SpriteDatabase
        {
            get
            {
                if(_spriteDatabase == null)
                    _spriteDatabase = UnityDI.ContainerHolder.Container.Resolve<SpritesDatabase>();
                return _spriteDatabase;
            }
        }

        private void Awake()
        {
            UnityDI.ContainerHolder.Container.BuildUp(this);
            PlayerController.GlobalOnPlayerSpawn += OnPlayerSpawnHandler;
            PlayerController.GlobalOnPlayerDestroy += OnPlayerDestroyHandler;
        }

        private void OnDestroy()
        {
            PlayerController.GlobalOnPlayerSpawn -= OnPlayerSpawnHandler;
            PlayerController.GlobalOnPlayerDestroy -= OnPlayerDestroyHandler;
        }

        private void OnPlayerSpawnHandler(PlayerController player)
        {
            // A player is taken when "same team as the local player" equals _myTeam. With _myTeam
            // false, an opposing player gives false == false and is added; with _myTeam true, the
            // local player itself is listed. The local player must already exist here, and the
            // dictionary check stops a repeated spawn event from creating a second icon.
            if((player.GetTeam() == PlayerController.GlobalPlayer.GetTeam()) == _myTeam &&
                !_teammates.ContainsKey(player))
            {
                var teammateIcon = Instantiate(_teammatePrefab, transform).GetComponent<UITeammateIcon>();
                _teammates.Add(player, teammateIcon);

                var shipId = player.Ship.ShipID;
                // Throws if the ship ID has no submarine definition.
                var submarineDef = _definitions.SubmarineDefDict[shipId];
                // Sprite names follow the boat type, and the large icon appends "_Big" to the same
                // name.
                var spriteName = $"BoatType_{submarineDef.BoatType}";
                teammateIcon._Icon.sprite = SpriteDatabase.GetSprite(spriteName);
                if(submarineDef.BoatType == SubmarineType.Sub)
                {
                    // Setting both offsets to x = 6 shifts the icon 6 units right without changing
                    // its width.
                    teammateIcon._Icon.GetComponent<RectTransform>().offsetMax = new Vector2(6f, 0f);
                    teammateIcon._Icon.GetComponent<RectTransform>().offsetMin = new Vector2(6f, 0f);
                }
                teammateIcon._IconBig.sprite = SpriteDatabase.GetSprite(spriteName+"_Big");
                teammateIcon._IconBig.color = _bigColor;
                teammateIcon._Icon.color = _myTeam ? _allyColor : _enemyColor;
                
            }
        }

        private void OnPlayerDestroyHandler(PlayerController player)
        {
            if(_teammates.ContainsKey(player))
            {
                // Both the icon object and its entry are removed, so a later spawn of the same
                // player can add it again.
                Destroy(_teammates[player].gameObject);
                _teammates.Remove(player);
            }
        }

        private void Update()
        {
            // Skips recolouring until the local player exists. The checks use Unity's
            // destroyed-object test.
            if(!PlayerController.GlobalPlayer)
            {
                return;
            }

            foreach(var teammate in _teammates)
            {
                var player = teammate.Key;
                if(player.Ship)
                {
                    // Players whose ship is gone keep their last colour.
                    teammate.Value._Icon.color = player.IsDead() ? _deadColor : (_myTeam ? _allyColor : _enemyColor);
                }
            }
        }
    }
}
