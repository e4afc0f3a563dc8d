using FMODUnity;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its level in its own body, where the runner's context is current: the engine
// stand-in puts that one back after each Step instead of keeping the loop's on the runner's thread.
public class HealthTests
{
	Level level;
	PlayerDeath Death => level.player.GetComponent<PlayerDeath>();
	T Part<T>() => level.player.GetComponentInChildren<T>();

	/// <summary>
	/// A hit of raw size pushes straight forward from the origin. Each loss asserted for an
	/// ordinary hit here is 0.65 of raw: 100 takes 65, and 10 takes 6.5.
	/// </summary>
	void Hit(float raw, bool self = false, bool lethal = true) => Death.TakeDamage(Vector3.forward * raw, Vector3.zero, dealSelfDamage: self, lethal: lethal);

	[Fact]
	public void A_hit_takes_health_with_feedback_a_lethal_one_downs_and_the_next_frame_kills()
	{
		level = Level.Build();
		Player p = level.player;
		int actions = 0;
		ForceWrapper wrapper = null;
		byte owner = 0;
		Death.TakeDamageAction += (d, at, down, rig) => actions++;
		Death.AddOnDamageEvent((d, w, o, back) => (wrapper, owner) = (w, o));
		Hit(100);
		Assert.Equal(35, Death.health, 3);
		Assert.Equal(0.2f, Part<RagdollHandler>().timeToFall);
		Assert.Equal((1, 255, 255), (actions, wrapper.hit, owner));
		Assert.True(Part<DamageEffects>().strength > 0 && Part<Eyes>().closedTime > 0 && Part<MovementHandler>().movementMultiplier < 1);
		Assert.Contains(RuntimeManager.played, s => s.path.EndsWith("damageSound"));
		// WobbleShake only gains velocity from a hit and its offset moves in Update, so a frame
		// has to pass before the shake shows.
		Engine.Step();
		Assert.True(Part<WobbleShake>().offset.z > 0);

		// The inventory is opened so that the downing hit can be seen closing it.
		InventoryUI.SetState(true);
		GameObject rifle = p.m_inventory.GetEquipmentPickup(Pickup.EquipSlots.WeaponSlot01);
		GameObject pistol = p.m_inventory.GetEquipmentPickup(Pickup.EquipSlots.WeaponSlot02);
		Hit(100);
		Assert.True(Death.isDown && !Death.dead && !InventoryUI.instance.isOpen);
		Assert.Equal(2, Part<RagdollHandler>().timeToFall);
		Assert.Null(rifle.transform.parent);
		// Death follows on the next frame: the dropped rifle survives, while the pistol, which was
		// not detached, is gone.
		Engine.Step();
		Assert.True(Death.dead && rifle && !pistol);
		Assert.All(p.m_characterGearHandler.worn, Assert.Null);
		Assert.True(InventoryUI.instance.GetComponentInChildren<UILockedOutScreen>());
		Assert.Contains(RuntimeManager.played, s => s.path.EndsWith("dieSound"));
		Engine.Run(10);
		Assert.False(p);
	}

	[Fact]
	public void Ressurect_brings_a_downed_player_back_at_15_and_the_downing_left_a_second_of_immunity()
	{
		level = Level.Build();
		Hit(200);
		Death.Ressurect();
		Assert.Equal((false, false, 15f), (Death.isDown, Death.dead, Death.health));
		Hit(10);
		Assert.Equal(15, Death.health);
		// Once the second of immunity left by the downing has passed, a hit counts again.
		Engine.Run(1.1f);
		Hit(10);
		Assert.Equal(8.5f, Death.health, 3);
	}

	[Fact]
	public void Heal_life_steal_and_regeneration_heal_below_100_divided_by_health_stats()
	{
		level = Level.Build();
		PlayerStats stats = level.player.stats;
		Death.Heal(20);
		Assert.Equal((100f, 0), (Death.health, Death.healingPart.particleCount));
		Hit(100);
		stats.healthAdd = 1;
		// With healthAdd 1, each heal asserted here lands at half: Heal(20) gives 10, half of 40
		// stolen gives 10, and regeneration 4 over the second gives 2.
		Death.Heal(20);
		Assert.Equal(45, Death.health, 3);
		Assert.Equal((20, 10), (Death.healingPart.particleCount, Death.bodyHealingPart.particleCount));
		Assert.Equal(110, Death.MissingHP(), 3);
		stats.lifeStealAdd = 0.5f;
		Part<Player2dSFX>().hitmarkAction(Vector3.forward, 40, 1, null, 0);
		Assert.Equal(55, Death.health, 3);
		stats.regenerationAdd = 4;
		Engine.Run(1.1f);
		Assert.Equal(57, Death.health, 3);
	}

	[Fact]
	public void Negative_regeneration_is_self_damage_without_feedback_that_stops_at_0_9()
	{
		level = Level.Build();
		Death.health = 3;
		level.player.stats.regenerationAdd = -5;
		// Health 3 with regeneration -5 ends at 0.9 instead of going lower, and this self-damage
		// causes no downing and no damage effect.
		Engine.Run(1.1f);
		Assert.Equal(0.9f, Death.health, 3);
		Assert.False(Death.isDown);
		Assert.Equal(0, Part<DamageEffects>().strength);
	}

	[Fact]
	public void A_downed_local_players_self_damage_is_dropped()
	{
		level = Level.Build();
		// The player is put down at health 50, and after that only the hit from another source
		// lands.
		Death.SetAliveState(false, true, 50);
		Hit(10, self: true);
		Assert.Equal(50, Death.health);
		Hit(10);
		Assert.Equal(43.5f, Death.health, 3);
	}

	[Fact]
	public void DamagePlayer_gives_feedback_and_falls_over_80_but_takes_no_health()
	{
		level = Level.Build();
		int actions = 0;
		Death.TakeDamageAction += (d, at, down, rig) => actions++;
		Death.DamagePlayer(90, Vector3.forward);
		Assert.Equal((100f, 0.5f, 1), (Death.health, Part<RagdollHandler>().timeToFall, actions));
		Assert.True(Part<DamageEffects>().strength > 0 && Part<Eyes>().closedTime > 0 && Part<MovementHandler>().movementMultiplier < 1);
		Assert.Contains(RuntimeManager.played, s => s.path.EndsWith("damageSound"));
	}
}
