/*
 * Returns a pooled particle effect to the "BoardItems" pool once its particle system, children
 * included, has no live particles left.
 */
using PathologicalGames;
using UnityEngine;

public class TokenMatchScript : MonoBehaviour
{
	private ParticleSystem particle;
	
	public void Awake()
	{
		this.particle = gameObject.GetComponent<ParticleSystem>();
	}
	
	public void Update()
	{
		if (!this.particle.IsAlive(true))
		{
			particle.Stop(true);
			PoolManager.Pools["BoardItems"].Despawn(this.transform);
		}
	}
}
