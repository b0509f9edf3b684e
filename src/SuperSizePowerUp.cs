/*
 * A timed pickup that grows the player, ignores damage and bombs, and blocks shield pickups. While
 * active, Tick explodes every tile the player's Moveable has collided with. Apply stores the
 * player, its Moveable and its PlayerCollide, and RemovePowerUp and Tick later use those
 * references. Growth and shrinking step through the scales list, one index each time more than
 * growthTime seconds have accumulated.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuperSizePowerUp : PowerUp
{
	public static string TypeName = "SuperSize";
	public GameObject shieldEffectPrefab;
	GameObject shieldEffect;
	MeshRenderer shieldEffectRenderer;
	Player.PlayerDamageDelegate damageDelegate;

	Player player;
	Moveable playerMoveable;
	PlayerCollide collide;

	public float growthTime = 0.05f;
	/// <summary>
	/// Uniform scale steps for the player, from normal size at index 0 to full size at the last
	/// index. RemovePowerUp reads index 0, so the list must not be empty.
	/// </summary>
	public List<float> scales = new List<float> ();
	float currentGrowthTime;
	int growthIndex;
	bool animateGrowth;
	bool animateShrink;

	public override void Init()
	{
		type = TypeName;
		base.Init ();
		damageDelegate = Damage;
	}

	protected override void UpdateWarningEffect()
	{
		float currentValue = GetFlickerAnimationValue ();
		shieldEffectRenderer.material.SetFloat("_Intensity", currentValue);
	}

	void AnimateGrowth()
	{
		// Growth stops at the last index. For example, with three scales and a growthTime of 0.05,
		// the index moves from 0 to 1 to 2 across slightly more than 0.1 seconds.
		if (growthIndex < scales.Count - 1) 
		{
			currentGrowthTime += Time.deltaTime;
			if (currentGrowthTime > growthTime) 
			{
				growthIndex++;
				currentGrowthTime = 0;
			}
			// The scale is written every frame, even when the index has not changed.
			player.gameObject.transform.localScale = new Vector3 (scales [growthIndex], scales [growthIndex], scales [growthIndex]);
		} 
		else 
		{
			animateGrowth = false;
		}
	}

	void AnimateShrink()
	{
		if (growthIndex > 0) 
		{
			currentGrowthTime += Time.deltaTime;
			if (currentGrowthTime > growthTime) 
			{
				growthIndex--;
				currentGrowthTime = 0;
			}
			player.gameObject.transform.localScale = new Vector3 (scales [growthIndex], scales [growthIndex], scales [growthIndex]);
		} 
		else 
		{
			animateGrowth = false;
		}
	}

	public override void Apply(Player player)
	{
		base.Apply (player);
		shieldEffect = Instantiate (shieldEffectPrefab, Vector3.zero, Quaternion.identity);
		shieldEffect.transform.parent = player.gameObject.transform;
		shieldEffect.transform.localPosition = new Vector3 (0, 0.91f, 0);
		shieldEffectRenderer = shieldEffect.GetComponent<MeshRenderer> ();
		player.assignedDamageDelegate = damageDelegate;
		// While this delegate is assigned, only pickups whose name is not Shield are accepted.
		player.assignedPickUpDelegate = CanPickUpOther;
		this.player = player;
		collide = player.GetComponent<PlayerCollide> ();
		collide.ignoreBombs = true;
		playerMoveable = player.GetComponent<Moveable> ();
		animateGrowth = true;
	}

	bool CanPickUpOther(string otherName)
	{
		return otherName != ShieldPowerUp.TypeName;
	}

	public override void RemovePowerUp(Player player)
	{
		base.RemovePowerUp (player);
		Player.Instance.assignedDamageDelegate = Player.Instance.DefaultDamage;
		Player.Instance.assignedPickUpDelegate = Player.Instance.DefaultPickup;
		Destroy (shieldEffect);

		map.superSizePool.Return (this);

		growthIndex = 0;
		// Resets the player to the first scale right away instead of waiting for the shrink
		// animation.
		player.gameObject.transform.localScale = new Vector3 (scales [growthIndex], scales [growthIndex], scales [growthIndex]);
		collide.ignoreBombs = false;
	}

	protected override void Clean()
	{
		base.Clean ();
		currentGrowthTime = 0;
		growthIndex = 0;
		animateGrowth = false;
		animateShrink = false;
	}

	public override void Tick()
	{
		base.Tick ();

		if (playerMoveable != null && playerMoveable.CollidedWithList != null) 
		{
			// New result lists are made each frame and dropped after the loop, so nothing from
			// them is kept between frames.
			List<Tile> explodedTiles = new List<Tile> ();
			List<Tile> affectedTiles = new List<Tile> ();
			foreach (Tile tile in playerMoveable.CollidedWithList) 
			{
				tile.Explosion (Direction.All, 1, int.MaxValue, explodedTiles, affectedTiles);
			}
		}

		if (animateGrowth) 
		{
			AnimateGrowth ();
		}

		// Shrinking starts once the remaining time drops below scales.Count times growthTime. For
		// example, with three scales at 0.05 seconds, that is the last 0.15 seconds.
		if (GetRemainingTime () < scales.Count * growthTime) 
		{
			animateShrink = true;
		}

		if (animateShrink) 
		{
			AnimateShrink ();
		}
	}

	public void Damage(int amount, Direction direction)
	{
	}
}
