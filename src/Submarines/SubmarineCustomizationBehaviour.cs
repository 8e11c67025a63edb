/*
 * Shows the chosen submarine model in the hangar slot under this object. It loads the active
 * submarine once per main-menu visit, swaps the model when the selected slot changes and removes
 * it when a battle scene loads. _initialized records that the main-menu load has happened, and
 * entering battle clears it so the next main menu loads again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Submarines
{
public partial class SubmarineCustomizationBehaviour : MonoBehaviour
{
    [UnityDI.Dependency]
    private DraviBex.SharedLogic.Modules.SubmarinesModule _submarinesModule;
    [UnityDI.Dependency]
    private SubmarineCameraSwitcher _cameraSwitcher;
    [UnityDI.Dependency]
    private UOW_ShipConstructor _shipConstructor;
    private ShipBase _shipInstance;
    private bool _initialized;

    private void Start()
    {
        UnityDI.ContainerHolder.Container.BuildUp(this);
        _submarinesModule.OnChangeSelectedSubmarineIndex.Subscribe(OnChangeActiveSubmarine);

        // The scene that is already open fired its load event before Start subscribed, so the
        // main-menu case is checked here as well.
        if(Utilities.IsMainMenu() && !_initialized)
        {
            LoadFirstSubmarines();
            _initialized = true;
        }

        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnChangeActiveSubmarine(int slotIndex)
    {
        LoadSubmarine(_submarinesModule.GetSubmarine(slotIndex));
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        // In a non-battle scene, the old model is removed before a fresh main-menu load; once
        // _initialized is set, the model is kept.
        if (!Utilities.IsBattleScene() && _shipInstance != null && !_initialized) 
            Destroy(_shipInstance.gameObject);

        if(Utilities.IsMainMenu() && !_initialized)
        {
            
            LoadFirstSubmarines();
            _initialized = true;
        }

        if(Utilities.IsBattleScene())
        {
            if(_shipInstance != null)
            {
                Destroy(_shipInstance.gameObject);
            }
            _initialized = false;
        }
    }

    private void LoadFirstSubmarines()
    {
        var activeSubmarine = _submarinesModule.GetActiveSubmarine();
        LoadSubmarine(activeSubmarine);
    }


    public void LoadSubmarine(S.SubmarineItem subItem)
    {
        DoLoadShip(subItem.ItemId);
    }

    public void LoadSubmarine(string submarineId)
    {
        DoLoadShip(submarineId);
    }

    private void DoLoadShip(string submarineId)
    {
        // The camera switches first; MoveShipToSlot needs the new instance already stored in
        // _shipInstance.
        _cameraSwitcher.ChangeCameraTo(submarineId);
        InstantiateShip(_shipConstructor.GetShipReference(submarineId));
        _cameraSwitcher.MoveShipToSlot(_shipInstance);
    }

    private void InstantiateShip(UOW_ShipReference ship)
    {
        // The previous model goes back to the constructor's cache instead of being destroyed, so a
        // later switch back can reuse it.
        if (_shipInstance != null)
        {
            _shipConstructor.CacheShipInstance(_shipInstance);
            _shipInstance = null;
        }
        _shipInstance = _shipConstructor.GetCachedShipInstance(ship.Name);
        var healthBar = _shipInstance.GetComponent<HealthBar>();
        // The hangar copy shows no health bar, so it is removed from the cached instance itself.
        if (healthBar != null)
            Destroy(healthBar);
        _shipInstance.gameObject.SetActive(true);
        _shipInstance.transform.SetParent(transform);
        _shipInstance.transform.localPosition = Vector3.zero;
        _shipInstance.transform.localRotation = Quaternion.identity;
    }

    private void OnDestroy()
    {
        _submarinesModule.OnChangeSelectedSubmarineIndex.Unsubscribe(OnChangeActiveSubmarine);
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }
}
}
