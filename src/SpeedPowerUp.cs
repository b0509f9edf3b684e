/*
 * A timed speed pickup. Apply attaches a trail to the player and installs a speed delegate that
 * sets the player's move speed to a fixed powerUpSpeed, ignoring the incoming speed. RemovePowerUp
 * detaches and destroys the trail, restores the default speed delegate and returns this instance
 * to its pool.
 */
using UnityEngine;

public class SpeedPowerUp : PowerUp
{
	public static string TypeName = "Speed";

	public GameObject TrailPrefab;
	GameObject trail;

	public float powerUpSpeed;

	Player.PlayerSpeedDelegate speedDelegate;

	public override void Init()
	{
		type = TypeName;
		base.Init ();
		speedDelegate = Speed;
	}

	public override void Apply(Player player) 
	{
		base.Apply (player);

		trail = Instantiate (TrailPrefab, Vector3.zero, Quaternion.identity);
		trail.transform.parent = player.transform;
		trail.transform.localPosition = new Vector3 (0, 0.5f, 0);
		trail.transform.localRotation = Quaternion.identity;
		trail.transform.localScale = Vector3.one;

		player.assignedPlayerSpeedDelegate = speedDelegate;

	}

	public void Speed(float speed, Moveable moveable)
	{
		// The incoming speed argument is unused, so every call gives the same value whatever the
		// base speed is.
		moveable.moveSpeed = powerUpSpeed;
	}

	public override void RemovePowerUp(Player player) 
	{
		base.RemovePowerUp (player);

		// Destroy takes effect later in the frame, so the trail is unparented first to take it off
		// the player at once.
		trail.transform.parent = null;
		Destroy (trail);
		Player.Instance.assignedPlayerSpeedDelegate = Player.Instance.DefaultSpeed;

		map.speedBoostPool.Return (this);
	}
}
