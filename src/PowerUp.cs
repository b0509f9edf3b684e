/*
 * A map pickup that keeps itself registered on the grid tile under it until a player takes it.
 * After that it runs as a timed effect. Take starts the clock, and each Tick advances it and
 * follows the tile. IsAlive and GetRemainingTime report the countdown. Subclasses override Apply,
 * RemovePowerUp, UpdateWarningEffect and Clean to add and undo their effects on the player.
 */
using UnityEngine;
using Jupiter;
using DeckBuilder;

public class PowerUp : PickUpItem
{
	protected MeshRenderer powerUpIconRenderer;
	/// <summary>
	/// Lifetime in seconds once taken. Add can extend it, and Init and Clean reset it to 10.
	/// </summary>
	public float timeToLive = INITIAL_TIME_TO_LIVE;
	protected MapGeneration map;
	private const float INITIAL_TIME_TO_LIVE = 10;
	public float warningFlickerSpeed = 5;
	float currentTime;
	protected string type = "Nothing";
	protected Tile currentTile;

	private bool powerUpInitiated;

	bool init;

	bool showWarning;
	float flickerAnimationStartTime;

	public AudioSource pickUpSound;
	public AudioSource powerUpSound;

	void Start()
	{
		Init ();
		moveable = GetComponent<Moveable> ();
	}

	public virtual void ShowWarning()
	{
		if(!showWarning)
		{
			// The start time is recorded only when the warning turns on, so repeated calls keep
			// the flicker phase running smoothly.
			flickerAnimationStartTime = Time.time;
		}

		showWarning = true;
	}

	protected override void Clean()
	{
		// Puts every timing and warning field back to its starting value and shows the icon again,
		// so the instance can be used again as a fresh pickup.
		flickerAnimationStartTime = 0;
		showWarning = false;
		timeToLive = INITIAL_TIME_TO_LIVE;
		currentTime = 0;
		powerUpIconRenderer.enabled = true;
		powerUpInitiated = false;
	}

	protected float GetFlickerAnimationValue()
	{
		// At the moment the warning starts, the cosine's argument is zero, so the wave begins at
		// its peak of 1. With a speed of 5 it repeats about every 1.26 seconds, and Util.Remap
		// receives it with the ranges -1..1 and 0.5..1.
		return Util.Remap (Mathf.Cos (Time.time * warningFlickerSpeed - flickerAnimationStartTime * warningFlickerSpeed), -1, 1, 0.5f, 1);
	}

	public virtual void HideWarning()
	{
		showWarning = false;
	}

	public string GetPowerUpType()
	{
		return type;
	}

	public float GetRemainingTime()
	{
		return timeToLive - currentTime;
	}

	public override void Init ()
	{
		base.Init ();

		init = true;
		powerUpIconRenderer = GetComponent<MeshRenderer> ();
		map = MapGeneration.Instance;
		timeToLive = INITIAL_TIME_TO_LIVE;
		// The tile is looked up only when none is stored yet. The position is rounded to integer x
		// and z grid coordinates.
		if(currentTile == null)
		{
			currentTile = map.GetTileFromPosition (Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt (transform.position.z));
			if (currentTile != null) 
			{
				currentTile.AddItem (gameObject);
			}
		}

	}

	public void UpdateCurrentTiles()
	{
		Tile newTile = map.GetTileFromPosition (Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.z));
		if (newTile != currentTile && newTile != null) {
			// Only a pickup still listed on its old tile (not yet taken) is listed on the new one.
			if (currentTile != null && currentTile.items.Remove (gameObject)) {
				newTile.AddItem (gameObject);
			}
			currentTile = newTile;
		}
	}

	public virtual void Add(PowerUp powerup)
	{
		// Stacks lifetimes. For example, 10 plus another pickup's 10 gives 20 seconds in total.
		timeToLive += powerup.timeToLive;
	}

	public virtual void RemovePowerUp(Player player)
	{
		if(powerUpSound != null)
		{
			powerUpSound.Stop ();
		}
	}

	public bool IsAlive() 
	{
		// Before it is taken, a pickup counts as alive however much time has passed. After that it
		// lives while fewer than timeToLive seconds have elapsed.
		return currentTime < timeToLive || !powerUpInitiated;
	}

	public override void Take(Player player)
	{
		// Setting this flag first is what lets Tick start counting time and makes IsAlive depend
		// on the timer.
		powerUpInitiated = true;

		powerUpIconRenderer.enabled = false;

		if(pickUpSound != null) 
		{
			// The clip plays at this position as a one-shot, so hiding the icon does not affect
			// it.
			AudioSource.PlayClipAtPoint (pickUpSound.clip, transform.position);
		}

		base.Take (player);
	}

	public virtual void Apply(Player player) 
	{
		if (powerUpSound != null)
		{
			AudioSource.PlayClipAtPoint (powerUpSound.clip, transform.position);
		}
	}

	protected virtual void UpdateWarningEffect()
	{

	}

	public virtual void Tick()
	{
		if(showWarning)
		{
			UpdateWarningEffect();
		}

		UpdateCurrentTiles ();

		// The timer only runs after Take. A pickup lying on the map never expires by itself.
		if (powerUpInitiated) 
		{
			currentTime += Time.deltaTime;
		}
	}

	public void SetCurrentTime()
	{
		
	}
}
