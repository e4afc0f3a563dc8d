using System;

/// <summary>
/// The player's stats. Health() is the combined health stat that damage and healing divide by.
/// </summary>
[Serializable]
public class PlayerStats
{
	public float healthAdd = 0f;

	public float healthMultiplier = 1f;

	public float lifeStealAdd;

	public float regenerationAdd;

	/// <summary>
	/// The damage per second shown to the player.
	/// </summary>
	public float dps;

	public float Health()
	{
		return healthMultiplier + healthAdd;
	}

	public void SetDps(float newDps)
	{
		dps = newDps;
	}
}
