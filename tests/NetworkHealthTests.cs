/*
 * The tests build a networked match and call PlayerDeath directly, checking health, downed state,
 * worn gear and whether the rifle still exists. Damage is gated by the downDamage flag, by the
 * static game state and game mode, and by the impostor flag.
 */
using Landfall.Network;
using UnityEngine;
using Xunit;

public class NetworkHealthTests
{
	Level level;
	PlayerDeath Death => level.player.GetComponent<PlayerDeath>();
	Pickup Rifle => level.player.m_inventory.GetEquipmentInSlot(Pickup.EquipSlots.WeaponSlot01);

	/// <summary>
	/// A hit of 100 along forward; down chooses the downed damage path.
	/// </summary>
	void Hit(bool down = false) => Death.TakeDamage(Vector3.forward * 100, Vector3.zero, downDamage: down);

	[Fact]
	public void The_local_player_takes_only_down_damage_and_heals_when_the_server_sends_the_state_back()
	{
		level = Level.Build(networkMatch: true);
		Hit();
		// Plain damage leaves the local player at full health.
		Assert.Equal(100, Death.health);
		Hit(down: true);
		Assert.Equal(35, Death.health, 3);
		Death.Heal(10);
		// Healing 10 gives 45 health and emits 20 healing particles.
		Assert.Equal((45f, 20), (Death.health, Death.healingPart.particleCount));
		Object.Destroy(level.player.GetComponent<NetworkPlayer>());
		// With the NetworkPlayer removed, Heal leaves health at 45.
		Death.Heal(10);
		Assert.Equal(45, Death.health);
	}

	[Fact]
	public void No_damage_before_the_game_started_nor_in_Deception_unless_the_local_player_is_the_impostor()
	{
		level = Level.Build(networkMatch: true);
		// Both hits below are blocked: first while waiting for players, then in Deception mode.
		ClientGameHandler.CurrentGameState = GameState.WaitingForPlayers;
		Hit(down: true);
		ClientGameHandler.CurrentGameState = GameState.Started;
		PhotonServerHandler.instance.CurrentGameMode = GameMode.Deception;
		Hit(down: true);
		Assert.Equal(100, Death.health);
		// Marking the local player as impostor lets the same hit through.
		level.player.GetComponent<NetworkPlayer>().IsImpostor = true;
		Hit(down: true);
		Assert.Equal(35, Death.health, 3);
	}

	[Fact]
	public void SetAliveState_re_equips_only_when_dead_changes_and_AssignNewHealth_clamps()
	{
		level = Level.Build(networkMatch: true);
		CharacterGearHandler gear = level.player.m_characterGearHandler;
		// Armor and rifle are removed first so that a re-equip can be seen.
		gear.RemoveGear(Gear.GearType.ARMOR);
		Rifle.gameObject.SetActive(false);
		Death.SetAliveState(false, true, 20);
		Assert.Equal((true, 20f), (Death.isDown, Death.health));
		Assert.Null(gear.worn[0]);
		// Only this call changes dead, and it restores the armor and activates the rifle.
		Death.SetAliveState(true, false, 0);
		Assert.True(Death.dead && gear.worn[0] != null && Rifle.gameObject.activeSelf);
		// 500 clamps to 100; -50 with the flag set ends at -1.
		Death.AssignNewHealth(500, false);
		Assert.Equal(100, Death.health);
		Death.AssignNewHealth(-50, true);
		Assert.Equal(-1, Death.health);
	}

	[Fact]
	public void Downed_with_a_very_alive_teammate_gives_300_and_drops_the_rifle_else_it_is_kept()
	{
		level = Level.Build(networkMatch: true);
		PlayerDeath mate = level.teammate.GetComponent<PlayerDeath>();
		// A downed teammate means GetDowned keeps 100 health and the rifle.
		mate.isDown = true;
		Death.GetDowned();
		Assert.Equal(100, Death.health);
		// Unity's bool conversion tests whether the rifle object still exists.
		Assert.True(Rifle);
		mate.isDown = false;
		Death.GetDowned();
		Assert.Equal(300, Death.health);
		Assert.False(Rifle);
	}
}
