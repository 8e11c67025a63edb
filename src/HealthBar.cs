/*
 * Keeps a screen-space health bar for a ship, instantiated from a prefab in Start and handed to
 * HealthbarRoot, which parents it and orders bars by depth. Update reads the Fireable's health
 * and, each frame, updates the distance and name text, highlight, fade alpha and far/close layout;
 * health at or below zero starts a death marker that lasts up to three seconds. UpdateScreen,
 * subscribed to the camera-targeting late update while the component is enabled, places the bar
 * over the ship and drives the fill amounts. SetVisible, which can hide the bar again after a
 * timer, and SetForceHealthBar control whether the bar shows. SetDefaultHealth supplies the
 * full-health divisor.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using System.Collections;
using System.Text;
using System.Linq;
using Devdog.SciFiDesign.UI;
using Submarines;

public partial class HealthBar : MonoBehaviour
{
	public RectTransform HealthbarInstance;
	public GameObject HealthBarPrefab;
	[SerializeField]
	private Fireable fireable;
	[SerializeField]
	private float yOffset, showDistance;
	private ShipBase _ship;
	private Canvas canvas;
	private Camera cam;
	private HealthbarRoot _healthbarRoot;
	private CanvasGroup canvasGroup;
	private UIOffscreenIcon _offscreenIcon;
	private ShaderValueInterpolator interpolator;
	private Image healthVolume, backGround, pin;
	private Text healthInfo, distanceInfo, distanceInfo2, submarineName, submarineName2;
	private GameObject _death, _far, _close, _highlight;
	private Coroutine _showTime;
	private Color _color;
	private bool showHealthbar, _forceHealthBar, isInDistance, _deathStarted, _isInitialized, isSuspended, shipIsDown;
	/// <summary>
	/// prevDist holds the last displayed distance value, so the text is rebuilt only when it
	/// changes.
	/// </summary>
	private int defaultHealth, lastHealth, prevDist;
	private float rate, canvasAlpha;
	private StringBuilder distanceStringBuilder;
	private readonly StringBuilder _shipNameStringBuilder = new StringBuilder();

	public float DistanceToCamera { get; private set;} 
	
	public bool IsInitialized { get{ return this._isInitialized; } }

	[Header("Alpha settings")]
	public AlphaSettings alphaSettings;

	public void SetVisible(bool show, float showTime = 0)
	{
		// Cancels any pending timed hide, so a new call replaces the earlier timer.
		StopCourutineShowBar();
		// The spotted sound plays only on a hidden-to-shown transition for a ship that is not an
		// ally.
		if(showHealthbar == false && show && _ship.playerController.IsAllyForLocalPlayer() == false)
		{
			MasterAudio.PlaySound("enemy_spotted",1f,null,0f,null,null,false,false);
		}
		showHealthbar = show;
		// Coroutines cannot start on an inactive GameObject, and the ship component shares this
		// object.
		if (showHealthbar && showTime > 0 && _ship.gameObject.activeInHierarchy)
		{
			_showTime = StartCoroutine(ShowTime(showTime));
		}
	}

	public void SetForceHealthBar(bool force)
	{
		_forceHealthBar = force;
	}

	void StopCourutineShowBar()
	{
		if (_showTime != null)
		{
			StopCoroutine(_showTime);
			_showTime = null;
		}
	}

	IEnumerator ShowTime(float time)
	{
		yield return new WaitForSeconds(time);
		showHealthbar = false;
	}

	/// <summary>
	/// May be called before Start, when the widgets are still null; the color is kept in _color and
	/// applied when Start builds the bar.
	/// </summary>
	public void SetColor(Color color)
	{
		_color = color;
		if (healthVolume != null)
		{
			healthVolume.color = _color;
		}
		if (pin != null)
		{
			pin.color = _color;
		}
		
		if (_death != null)
		{
			_death.GetComponent<Image>().color = color;
		}
	}

	// Use this for initialization
	void Awake ()
	{
		// In the base scene the component removes itself; the return skips caching the canvas and
		// ship.
		if(UOW_Scene.instance != null)
			if(UOW_Scene.instance.Scene == UOW_Scene.SceneType.BASE)
			{
				Destroy(this);
				return;
			}
		canvas = UIPanelsBehaviour.Instance.GetComponent<Canvas>();
		_ship = GetComponent<ShipBase>();
	}	

	public void SetDefaultHealth(int health)
	{
		defaultHealth = health;
		// Resetting lastHealth keeps the first Update from treating the starting value as a hit.
		lastHealth = defaultHealth;
	}

	void Start ()
	{
		cam = CameraControl.Instance.Camera;
		distanceStringBuilder = new StringBuilder();
		distanceStringBuilder.Append("      ");
		_healthbarRoot = canvas.GetComponentInChildren<HealthbarRoot>(includeInactive: true);

		// Created off-screen and fully transparent, so it does not flash before the first position
		// and alpha updates.
		HealthbarInstance = Instantiate(HealthBarPrefab, new Vector2(-1000,-1000), Quaternion.identity).GetComponent<RectTransform>();

        canvasGroup = HealthbarInstance.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;

        _offscreenIcon = HealthbarInstance.GetComponentInChildren<UIOffscreenIcon>();
		if (_offscreenIcon != null)
		{
			_offscreenIcon.SameTeam = _ship.playerController.GetTeam() == PlayerController.GlobalPlayer.GetTeam();
		}

        HealthbarInstance.transform.localScale = Vector3.one;

        // The root reparents the instance under itself, so it must run before the child lookups
        // below.
        _healthbarRoot.AddHealthBar(this);

        // These paths must match the prefab's hierarchy; a missing child makes GetComponent throw
        // here.
        healthVolume = HealthbarInstance.transform.Find("Panel/Close/SliderValue").GetComponent<Image>();
        backGround = HealthbarInstance.transform.Find("Panel/Close/SliderDelta").GetComponent<Image>();

        healthInfo = HealthbarInstance.transform.Find("Panel/Close/HealthInfo").GetComponent<Text>();
        distanceInfo = HealthbarInstance.transform.Find("Panel/Far/DistanceInfo").GetComponent<Text>();
        distanceInfo2 = HealthbarInstance.transform.Find("Panel/Close/DistanceInfo").GetComponent<Text>();
        submarineName = HealthbarInstance.transform.Find("Panel/Far/Ship Name").GetComponent<Text>();
        submarineName2 = HealthbarInstance.transform.Find("Panel/Close/Ship Name").GetComponent<Text>();
        pin = HealthbarInstance.transform.Find("Panel/Far/Pin").GetComponent<Image>();
        

        _far = HealthbarInstance.transform.Find("Panel/Far").gameObject;
        _close = HealthbarInstance.transform.Find("Panel/Close").gameObject;
       	_death = HealthbarInstance.transform.Find("Death").gameObject;
       	_highlight = HealthbarInstance.transform.Find("Highlight").gameObject;

		_shipNameStringBuilder.Append(_ship.ScreenName);
		submarineName.text = _shipNameStringBuilder.ToString();
		submarineName2.text = _shipNameStringBuilder.ToString();

        healthInfo.resizeTextForBestFit = true;
        healthInfo.resizeTextMinSize = 1;
        healthInfo.resizeTextMaxSize = 500;

        healthVolume.color = _color;
        pin.color = _color;
        distanceInfo2.color = Color.white;
        _death.GetComponent<Image>().color = _color;

        interpolator = HealthbarInstance.GetComponent<ShaderValueInterpolator>();

		foreach (var item in HealthbarInstance.transform.Find("Panel/StatusIcons").OfType<Transform>())
		{
			item.gameObject.SetActive(false);
		}

		// isInDistance is still false on the first run, so the far layout shows until Update
		// measures the range.
		_far.SetActive(!isInDistance);
        _close.SetActive(isInDistance);

		StopAllCoroutines();
		_death.SetActive(false);
		_deathStarted = false;
		_isInitialized = true;
	}

	void OnDestroy()
	{
		if (HealthbarInstance != null)
		{
			RemoveHealthBar();
		}
		CameraTargetingControl.OnCameraTargetingLateUpdate -= UpdateScreen;
	}

	/// <summary>
	/// Unsubscribing first keeps repeated enables from adding UpdateScreen twice.
	/// </summary>
	void OnEnable()
    {
    	isSuspended = false;
		CameraTargetingControl.OnCameraTargetingLateUpdate -= UpdateScreen;
		CameraTargetingControl.OnCameraTargetingLateUpdate += UpdateScreen;
		showHealthbar = false;
		StopCourutineShowBar();
    }

    void OnDisable()
    {
    	// A suspended bar keeps its subscription and alpha through the disable; the next OnEnable
    	// clears the flag.
    	if(isSuspended)
    		return;
    	canvasAlpha = 0;
        CameraTargetingControl.OnCameraTargetingLateUpdate -= UpdateScreen;
    }

    public void Suspend()
    {
        this.isSuspended = true;
    }

	/// <summary>
	/// The root destroys the instance, and clearing the reference stops OnDestroy and the update
	/// loops from using it.
	/// </summary>
	public void RemoveHealthBar()
	{
		showHealthbar = false;
		_forceHealthBar = false;
		var healthbarRoot = _healthbarRoot;
		if (healthbarRoot == null)
		{
			return;
		}
		if (HealthbarInstance != null)
		{
			healthbarRoot.RemoveHealthBar(this);
		}

		HealthbarInstance = null;
	}

	public void SetPlayerStatusActive(PlayerStatusController.StatusType statusType, bool isActive)
	{
		if (HealthbarInstance)
		{
			// The icon child is looked up by the status enum's name, and it stays hidden while the
			// ship is down.
			var iconTransform = HealthbarInstance.transform.Find("Panel/StatusIcons/" + statusType);
			if (iconTransform != null)
			{
				iconTransform.gameObject.SetActive(isActive && !this.shipIsDown);
			}
			else
			{
				Debug.LogError("No icon with name Panel/StatusIcons/" + statusType, this);
			}
		}
	}

	void UpdateScreen()
    {
        if (!HealthbarInstance || !fireable || !_isInitialized)
        {
            return;
        }
        Vector3 canvasPosition;
        Vector2 position;
		WorldToScreenPointProjected(out position, cam, transform.position);
		canvasPosition = new Vector3(position.x, position.y + yOffset, 0);

        // Health is truncated to an integer before dividing, for example 30 of 120 fills 0.25.
        healthVolume.fillAmount = (((int)fireable.Health)/(float)defaultHealth);
        if (backGround.fillAmount > healthVolume.fillAmount)
        {
            // The delta bar trails damage at one third of a full bar per second, so a drop from 1
            // to 0.25 takes 2.25 seconds to catch up; healing snaps it up immediately.
            backGround.fillAmount -= (Time.deltaTime / 3);
        }
        else
        {
            backGround.fillAmount = healthVolume.fillAmount;
        }
        HealthbarInstance.transform.position = canvasPosition;
	}

	/// <summary>
	/// For a point behind the camera, removing 1.01 times its forward component leaves a small
	/// positive forward component (a dot of -10 becomes +0.1). The point moves just in front of the
	/// camera, so its screen position is not mirrored. Returns true when the point was behind.
	/// </summary>
	public static bool WorldToScreenPointProjected(out Vector2 pos, Camera camera, Vector3 worldPos)
    {
        var cameraForward = camera.transform.forward;
        var worldToObject = worldPos - camera.transform.position;

        var vecDot = Vector3.Dot(cameraForward, worldToObject);
        if (vecDot <= 0.0f) //camera forward and direction to object form 90+ degree angle
        {
            var proj = cameraForward * vecDot * 1.01f; //project object to camera's forward direction
            worldPos = camera.transform.position + (worldToObject - proj);
        }

        pos = RectTransformUtility.WorldToScreenPoint(camera, worldPos);
        return vecDot <= 0.0f;
    }

    /// <summary>
    /// Places a point at a fixed distance from the screen center toward screenPos, scaled from a
    /// 1080-pixel height (400 at a height of 720 gives about 267 pixels), and 1.45 times farther in
    /// aim mode. The angle is measured from screen up, positive toward the right.
    /// </summary>
    public static Vector3 ScreenPointEdgeClamp(Vector2 screenPos, float distanceFromCenter, out float angleDeg)
	{
	    Vector2 centerOfScreen = new Vector2(Screen.width / 2.0f, Screen.height / 2.0f);
	    Vector2 aimDirection = (screenPos - centerOfScreen).normalized;

	    float aimAngleRad = Mathf.Atan2(aimDirection.x, aimDirection.y);
	    if (PlayerController.GlobalPlayer && PlayerController.GlobalPlayer._aimMode)
        {
			distanceFromCenter *= 1.45f;
        }
	    float distance = Screen.height * distanceFromCenter / 1080.0f;
	    Vector2 arrowPos = centerOfScreen + aimDirection * distance;
		angleDeg = aimAngleRad * Mathf.Rad2Deg;

	    return arrowPos;
	}

	void Update()
	{
		if (!HealthbarInstance || !fireable || _ship == null)
		{
			return;
		}
		if (_ship == null || PlayerController.GlobalPlayer == null)
		{
			return;
		}
		
        // Health at or below 0 marks the ship down. Positive health later resets the death state,
        // hiding the bar and the marker and restoring the layout of the current range if the
        // marker had run.
        if (((int)fireable.Health) <= 0)
        {
            if (!shipIsDown)
            {
                shipIsDown = true;
            }
        }
        else
        {
            if (_deathStarted && shipIsDown)
            {
                _forceHealthBar = false;
                SetVisible(false, 0);
                _far.SetActive(!isInDistance);
                _close.SetActive(isInDistance);
                _death.SetActive(false);
            }
            _deathStarted = false;
            shipIsDown = false;
        }

        // Bot-driven ships update only when their behaviour allows it, but a down ship always runs
        // so its death handling happens.
        if (_ship.playerController.CurrentBotBehaviour == null 
        	|| shipIsDown 
        	|| (_ship.playerController.CurrentBotBehaviour != null && _ship.playerController.CurrentBotBehaviour.ShouldUpdate()))
		{
			// Teammates are always shown and forced into the close layout; once the local player
			// has no lives, hidden bars are also shown.
			if ((showHealthbar == false && PlayerController.GlobalPlayer.LivesCount <= 0) ||
            (_ship.playerController.GetTeam() == PlayerController.GlobalPlayer.GetTeam()))
            {
                SetVisible(true, 0); //for friends
                SetForceHealthBar(true); //for friends
            }

            // The death marker starts once per death; the bar and both layouts are hidden, and the
            // rest of the frame is skipped.
            if (shipIsDown && _deathStarted == false)
            {
                StartCoroutine(DeathIcon());
                _forceHealthBar = false;
                showHealthbar = false;
            	StopCourutineShowBar();
                healthVolume.fillAmount = 0;
                backGround.fillAmount = 0;
				_far.SetActive(false);
                _close.SetActive(false);
                return;
            }

            DistanceToCamera = (transform.position - PlayerController.GlobalPlayer.transform.position).magnitude;

			if (_ship)
			{
				var player = _ship.playerController;
				if (player && PlayerController.GlobalPlayer)
				{
					float distance = (_ship.transform.position - PlayerController.GlobalPlayer.transform.position).magnitude * 2;// multiply by 2 because distance between bots is shortened.
					
					distanceStringBuilder.Length = 0;
					if (_ship.playerController.IsAllyForLocalPlayer() == false)
						if(PlayerController.GlobalPlayer.Ship)
						{
							// Enemy distance shows yellow once the doubled distance exceeds twice
							// the main weapon range.
							Color color = distance > PlayerController.GlobalPlayer.Ship.MainWeaponRange * 2 ? Color.yellow : Color.white;
							distanceInfo2.color = distanceInfo.color = color;
						}
					// Above 1000, the distance shows in tenths of a kilometre, truncated: 2370
					// gives 2 and 23 - 20 = 3, shown as 2.3 km, with 23 as the change key.
					if (distance > 1000)
					{
						int km_int = Mathf.FloorToInt(distance / 1000);
						int km_frac = Mathf.FloorToInt(distance / 100) - km_int*10;

						int actual_dist = km_int * 10 + km_frac;

						if (this.prevDist != actual_dist)
						{
							distanceStringBuilder.ConcatFormat("{0}.{1} km", km_int, km_frac);
							distanceInfo2.text = distanceInfo.text = distanceStringBuilder.ToString();
							
							this.prevDist = actual_dist;
						}
					}
					else
					{
						int metres = Mathf.RoundToInt(distance);
						if (this.prevDist != metres)
						{
							distanceStringBuilder.ConcatFormat("{0} m", metres);
							distanceInfo2.text = distanceInfo.text = distanceStringBuilder.ToString();
							
							this.prevDist = metres;
						}
					}
				}

				if (player)
				{
					string nickName = player.GetNickName();
					if (healthInfo.text != nickName)
					{
                        healthInfo.text = nickName;
					}
				}

				_highlight.SetActive(player.isHighlighted);
			}

			if (lastHealth != (int) fireable.Health)
			{
				// Stores in rate the time at which the on-hit period ends, restarted on every
				// health change.
				rate = Time.time + alphaSettings.onHit.duration;
				lastHealth = (int)fireable.Health;
			}

			// Raising defaultHealth when health exceeds it keeps the fill amount at or below 1.
			if (((int)fireable.Health) > defaultHealth)
			{
				defaultHealth = ((int) fireable.Health);
			}

			if(shipIsDown)
				return;

			if (!showHealthbar)
			{
				canvasAlpha = 0;
			}
			else
			{
				// The interpolator's animations start only when the bar is shown after having a
				// zero alpha target.
				if (canvasAlpha == 0 && interpolator != null && interpolator.isActiveAndEnabled)
				{
					interpolator.DoAnimations();
				}

				// Alpha falls linearly from 1 at distance 0 to 0.2 at 3000 or more; for example,
				// 1500 gives 0.6.
				float fdist = Mathf.Clamp01(DistanceToCamera / 3000);
				canvasAlpha = Mathf.Lerp(1.0f, 0.2f, fdist);
				
			}
			if (_ship.playerController.IsGlobalPlayer())
			{
				canvasAlpha = 0;
			}
            // The step is per frame, not scaled by deltaTime, so the fade speed depends on frame
            // rate.
            canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, canvasAlpha, alphaSettings.defaultFadeSpeed);

            if(this.shipIsDown)
				return;

			// The layout switches only when the range state changes; leaving close range also
			// hides the status icons.
			if (isInDistance != InDistance())
			{
				isInDistance = InDistance();
                if (isInDistance == false)
				{
					foreach (var item in HealthbarInstance.transform.Find("Panel/StatusIcons").OfType<Transform>())
					{
						item.gameObject.SetActive(false);
					}
				}
				
				_far.SetActive(!isInDistance);
                _close.SetActive(isInDistance);
			}

        }
    }

	IEnumerator DeathIcon()
	{
		_deathStarted = true;
		_death.SetActive(true);
		float currTime = 0;
		WaitForEndOfFrame wait = new WaitForEndOfFrame();
		// The marker stays up to three seconds, and it ends early if the ship is revived.
		while (shipIsDown && currTime < 3)
		{
			currTime += Time.deltaTime;
			yield return wait;
		}
		_death.SetActive(false);
	}

	bool InDistance()
	{
		// A forced bar counts as in range whatever its distance.
		if (_forceHealthBar)
			return true;
		return DistanceToCamera < showDistance;
    }

    public float GetDefaultHealth(){
        return defaultHealth;
    }
    public float GetCurrentHealth(){
        return ((int)fireable.Health);
    }

}
