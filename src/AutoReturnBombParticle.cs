/*
 * Returns this pooled effect through Bomb once its particle system is no longer alive.
 */
using UnityEngine;

public class AutoReturnBombParticle : Poolable {

	ParticleSystem ps;
	
	public void Start()
	{
		ps = GetComponent<ParticleSystem>();
	}

	public void Update()
	{
		
		if(ps && !ps.IsAlive())
		{
			Bomb.ReturnBombParticle(this);
		}
	}
}
