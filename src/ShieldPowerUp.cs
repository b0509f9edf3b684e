/*
 * A timed shield pickup. Apply attaches a visual effect to the player and replaces the player's
 * damage delegate with Damage, whose empty body makes damage calls do nothing. RemovePowerUp
 * restores the default delegate, destroys the effect and returns this instance to the map's shield
 * pool.
 */
using UnityEngine;

public class ShieldPowerUp : PowerUp 
{
	public static string TypeName = "Shield";
	public GameObject shieldEffectPrefab;
	GameObject shieldEffect;
	MeshRenderer shieldEffectRenderer;
	Player.PlayerDamageDelegate damageDelegate;

	public override void Init()
	{
		// Sets the type so that GetPowerUpType reports Shield. The delegate is created once here,
		// so Apply hands the player the same instance each time.
		type = TypeName;
		base.Init ();
		damageDelegate = Damage;
	}

	protected override void UpdateWarningEffect()
	{
		float currentValue = GetFlickerAnimationValue ();
		// Depends on shieldEffectRenderer, which only Apply assigns, so the warning effect can
		// only run after the shield has been applied.
		shieldEffectRenderer.material.SetFloat("_Intensity", currentValue);
	}

	public override void Apply(Player player)
	{
		base.Apply (player);
		shieldEffect = Instantiate (shieldEffectPrefab, Vector3.zero, Quaternion.identity);
		shieldEffect.transform.parent = player.gameObject.transform;
		shieldEffect.transform.localPosition = new Vector3 (0, 0.91f, 0);
		shieldEffectRenderer = shieldEffect.GetComponent<MeshRenderer> ();
		player.assignedDamageDelegate = damageDelegate;
	}

	public override void RemovePowerUp(Player player)
	{
		base.RemovePowerUp (player);
		// Restores the default on Player.Instance rather than on the player passed in.
		Player.Instance.assignedDamageDelegate = Player.Instance.DefaultDamage;
		Destroy (shieldEffect);

		map.shieldPool.Return (this);
	}


	public void Damage(int amount, Direction direction)
	{
	}
}
