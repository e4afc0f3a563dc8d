/*
 * Tracks one player's health and moves it through alive, downed and dead states, turning incoming
 * damage and healing into health changes, visual and sound feedback and callbacks. TakeDamage
 * scales the damage, subtracts it from health and, in a local match, calls Kill when health
 * reaches zero. Kill downs a standing player first, and a later Kill with networkForce set makes
 * an already downed player Die. In a network match, healing goes through the network player as a
 * health request, and SetAliveState, Ressurect and AssignNewHealth write health and the state
 * flags directly. Update applies per-second regeneration or self damage for the local player, and
 * finishes off a downed player whose health is at or below zero in a local match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Landfall.Network;
using UnityEngine;

public class PlayerDeath : MonoBehaviour
{
	/// <summary>
	/// Shared by every player: each TakeDamage call multiplies incoming damage by this before the
	/// player's own stat scaling.
	/// </summary>
	public static float globalDmgMultiplier = 0.65f;

	public float muscleFunction = 1f;

	public bool dead;

	/// <summary>
	/// Normally kept in 0..100 by AssignNewHealth, but GetDowned can raise it to 300 and non-lethal
	/// damage only clamps it to 0.9..100000.
	/// </summary>
	public float health = 100f;

	private bool isFrozen;

	public bool terminalState;

	private DamageEffects damageEffects;

	private RagdollHandler ragdoll;

	private Transform hip;

	private HasControl hasControll;

	private Holding holding;

	public bool isDown;

	public bool isBeingHelpedUp;

	public float secondsOfDownLeft;

	private float downDmgCounter;

	private WobbleShake shake;

	public Player player;

	private SendImpulse m_downedEffect;

	public UnityEngine.Events.UnityEvent debugDeathEvent;

	private Player2dSFX SFX;

	private Landfall.Network.NetworkPlayer m_netPlayer;

	private Eyes eyes;

	public TimeHandler.TimeTransition downTimeCurve;

	private Standing standing;

	/// <summary>
	/// Static, so the network-match flag read in each Awake is shared by all instances.
	/// </summary>
	private static bool m_IsNetworkMatch;

	private Sitting sitting;

	public ParticleSystem healingPart;

	public ParticleSystem bodyHealingPart;

	public ParticleSystem bodyHealingPartFull;

	private float regCounter;

	private Action<Vector3, ForceWrapper, byte, bool> m_OnDamageEvent;

	private bool m_Immune;

	public Action<Vector3, Vector3, bool, Rigidbody> TakeDamageAction;

	public Action<Vector3, Vector3, bool, Rigidbody> IsNetownerTakeDamageAction;

	/// <summary>
	/// Scales the gap to 100 by the player's health stats, e.g. health 40, healthAdd 0.5,
	/// healthMultiplier 1 gives 60 * 1.5 * 1 = 90.
	/// </summary>
	internal float MissingHP()
	{
		return (100f - health) * (1f + player.stats.healthAdd) * player.stats.healthMultiplier;
	}

	private void Awake()
	{
		InitReferences();
	}

	private void InitReferences()
	{
		m_IsNetworkMatch = Landfall.Network.PhotonServerConnector.IsNetworkMatch;
		Player2dSFX sfx = GetComponentInChildren<Player2dSFX>();
		if (sfx)
		{
			// Subscribes lifesteal to the hit-marker event so damage this player deals can heal
			// them.
			sfx.hitmarkAction += DoDamage;
		}
		sitting = GetComponent<Sitting>();
		damageEffects = GetComponent<DamageEffects>();
		ragdoll = GetComponent<RagdollHandler>();
		standing = GetComponent<Standing>();
		hip = GetComponentInChildren<Hip>().transform;
		hasControll = GetComponent<HasControl>();
		holding = GetComponent<Holding>();
		shake = transform.root.GetComponentInChildren<WobbleShake>();
		player = GetComponent<Player>();
		SFX = GetComponentInChildren<Player2dSFX>();
		eyes = GetComponentInChildren<Eyes>(includeInactive: true);
	}

	private void Start()
	{
		m_netPlayer = GetComponent<Landfall.Network.NetworkPlayer>();
		if (InventoryUI.instance != null)
		{
			Downedtexttag downedText = InventoryUI.instance.GetComponentInChildren<Downedtexttag>();
			if (downedText != null)
			{
				m_downedEffect = downedText.GetComponent<SendImpulse>();
			}
		}
	}

	/// <summary>
	/// Lifesteal: with lifeStealAdd 0.25, a 40 damage hit calls Heal(10), which is then scaled
	/// again inside Heal.
	/// </summary>
	private void DoDamage(Vector3 hitPos, float dmg, float multiplier, Damagable damagable, float healing)
	{
		if (player.stats.lifeStealAdd > 0f)
		{
			Heal(dmg * player.stats.lifeStealAdd);
		}
	}

	public void ShowHealing(float healing)
	{
		// At full health only the full-body particle burst plays, one particle per point of
		// healing; otherwise the body burst plays, plus a double-count burst when this player has
		// control.
		if (health >= 100f)
		{
			if (bodyHealingPartFull != null)
			{
				bodyHealingPartFull.Emit((int)healing);
			}
		}
		else
		{
			if (healingPart != null && hasControll && hasControll.hasControl)
			{
				healingPart.Emit((int)healing * 2);
			}
			if (bodyHealingPart != null)
			{
				bodyHealingPart.Emit((int)healing);
			}
		}
	}

	public void Heal(float healing)
	{
		// Healing does nothing at or above 100; below that, the amount is divided by the player's
		// Health() stat before it is applied.
		if (!(health >= 100f))
		{
			healing /= player.stats.Health();
			if (!m_IsNetworkMatch)
			{
				AssignNewHealth(health + healing, damage: false);
			}
			else
			{
				// In a network match health is not changed locally; the new value is sent as a
				// request through the network player.
				SyncNetworkHealth(health + healing);
			}
		}
	}

	private void Update()
	{
		if (isDown && !dead)
		{
			downDmgCounter += Time.deltaTime;
			// In a local match, a downed player still at or below zero health is killed with
			// force, so Die runs instead of another down.
			if (health <= 0f && !m_IsNetworkMatch)
			{
				Kill(networkForce: true);
				if (m_netPlayer)
				{
					m_netPlayer.DieLocal();
				}
			}
		}
		// Regeneration runs only for the local player while standing, once per second of
		// accumulated time.
		if (player && player == Player.localPlayer && !isDown && player.stats.regenerationAdd != 0f)
		{
			regCounter += Time.deltaTime;
			if (regCounter > 1f)
			{
				regCounter = 0f;
				if (player.stats.regenerationAdd > 0f)
				{
					Heal(player.stats.regenerationAdd);
				}
				else
				{
					// Negative regeneration is dealt as non-lethal self damage with no feedback,
					// so it can bring health down to 0.9 but never kills.
					TakeDamage(player.yRot.transform.forward * player.stats.regenerationAdd, player.yRot.transform.position + player.yRot.transform.forward, downDamage: false, null, shouldDamageTimer: false, dealSelfDamage: true, wrapper: null, netOwner: null, giveDMGFeedback: false, lethal: false, dontReturnToSender: true);
				}
			}
		}
		if (terminalState && muscleFunction > 0f)
		{
			// Drains muscle function at one unit per second once the player is terminal; the last
			// step can leave it slightly below zero.
			muscleFunction -= Time.deltaTime * 1f;
		}
	}

	public void AddOnDamageEvent(Action<Vector3, ForceWrapper, byte, bool> a)
	{
		m_OnDamageEvent += a;
	}

	public void MakeImmuneFor(float time)
	{
		// Each call starts its own coroutine, so if calls overlap, the first one to finish clears
		// m_Immune while later ones are still waiting.
		StartCoroutine(ImmuneCounterCoroutine(time));
	}

	private IEnumerator ImmuneCounterCoroutine(float time)
	{
		m_Immune = true;
		yield return new WaitForSeconds(time);
		m_Immune = false;
	}

	public void TakeDamage(Vector3 damage, Vector3 hitPoint, bool downDamage = false, Rigidbody hitRig = null, bool shouldDamageTimer = false, bool dealSelfDamage = false, ForceWrapper wrapper = null, InternalNetworkOwner netOwner = null, bool giveDMGFeedback = true, bool lethal = true, bool dontReturnToSender = false)
	{
		// Dead or immune players ignore damage, and in a network match a locally controlled player
		// ignores damage unless it is down damage or self damage.
		if (dead || (hasControll.hasControl && m_IsNetworkMatch && !downDamage && !dealSelfDamage) || m_Immune)
		{
			return;
		}
		if (m_IsNetworkMatch)
		{
			if (ClientGameHandler.CurrentGameState != GameState.Started)
			{
				return;
			}
			if (PhotonServerHandler.instance.CurrentGameMode == GameMode.Deception && !PhotonServerHandler.instance.LocalPlayer.IsImpostor)
			{
				return;
			}
		}
		// Example: a 100-magnitude hit becomes 65, then divided by healthMultiplier 1 plus
		// healthAdd 0 stays 65, which is above 60 and makes the ragdoll fall for 0.2.
		damage *= globalDmgMultiplier;
		damage /= player.stats.healthMultiplier + player.stats.healthAdd;
		if (damage.magnitude > 60f)
		{
			ragdoll.Fall(0.2f);
		}
		if (hasControll.hasControl)
		{
			// A downed local player dealing self damage returns here without losing any health.
			if (isDown && dealSelfDamage)
			{
				Debug.LogError("Local player should have killed himself now accidently when downed! Did it work?");
				return;
			}
			if (shake && giveDMGFeedback)
			{
				shake.AddShakeWorld(damage * 0.2f, 0.7f, Vector3.zero);
			}
			if (downDamage && hasControll && hasControll.hasControl)
			{
				if (m_downedEffect)
				{
					m_downedEffect.Pulse();
				}
				if (hasControll.hasControl && giveDMGFeedback)
				{
					// Down damage shows a tenfold-stronger screen effect than ordinary damage of
					// the same size.
					damageEffects.TakeDamage(damage * 10f, true);
				}
			}
			else
			{
				if (hasControll.hasControl && giveDMGFeedback)
				{
					damageEffects.TakeDamage(damage, false);
				}
				if (SFX && giveDMGFeedback)
				{
					SFX.TakeDamage();
				}
			}
		}
		eyes.Blink();
		if (giveDMGFeedback && TakeDamageAction != null)
		{
			TakeDamageAction(damage, hitPoint, downDamage, hitRig);
		}
		if (giveDMGFeedback && netOwner != null && netOwner.IsMine() && IsNetownerTakeDamageAction != null)
		{
			IsNetownerTakeDamageAction(damage, hitPoint, downDamage, hitRig);
		}
		if (giveDMGFeedback)
		{
			MovementHandler movement = GetComponent<MovementHandler>();
			if (movement != null)
			{
				movement.TakeMovementDamage(damage.magnitude);
			}
		}
		if (shouldDamageTimer)
		{
			health -= damage.magnitude;
		}
		else
		{
			health -= damage.magnitude;
		}
		if (!lethal)
		{
			// Non-lethal damage leaves at least 0.9 health, so the zero check below cannot
			// trigger.
			health = Mathf.Clamp(health, 0.9f, 100000f);
		}
		if (health <= 0f)
		{
			if (SFX && giveDMGFeedback)
			{
				SFX.PlayHeartBeat();
			}
			// In a network match, reaching zero here only plays the heartbeat; Kill is not called
			// from this method.
			if (!Landfall.Network.PhotonServerConnector.IsNetworkMatch)
			{
				Kill();
			}
		}
		if (m_OnDamageEvent != null)
		{
			Vector3 hitDir = Vector3.zero;
			// With no wrapper supplied, listeners get a zero direction and 255 for both bytes, and
			// 255 also stands for a missing owner.
			byte hit = byte.MaxValue;
			byte playerTag = byte.MaxValue;
			if (wrapper == null)
			{
				wrapper = new ForceWrapper(hitDir, hit, playerTag);
			}
			byte ownerID = ((netOwner == null) ? byte.MaxValue : netOwner.OwnerID);
			m_OnDamageEvent(damage, wrapper, ownerID, dontReturnToSender);
		}
	}

	public Action DieAction { get; internal set; }

	public Action<Player> DieActionWithPlayer { get; internal set; }

	private IEnumerator DontDieWhenDeadBecauseHealthShit()
	{
		yield return new WaitForEndOfFrame();
		// Clears the once-per-frame Kill guard at the end of the frame in which Kill started this
		// coroutine.
		m_iDiedThisFrame = false;
	}

	public void SetAliveState(bool setDead, bool setDown, float setHealth)
	{
		if (dead != setDead)
		{
			// When the dead flag flips, the current weapon is reassigned to itself and worn armor
			// and helmet gear are reattached, before the flags change.
			player.m_weaponHandler.CurrentWeapon = player.m_weaponHandler.CurrentWeapon;
			Pickup armor = player.m_inventory.GetEquipmentInSlot(Pickup.EquipSlots.ArmorSlot);
			if (armor)
			{
				player.m_characterGearHandler.AttachGear(armor.GetComponent<GearPickup>().gear);
			}
			Pickup helmet = player.m_inventory.GetEquipmentInSlot(Pickup.EquipSlots.HeadSlot);
			if (helmet)
			{
				player.m_characterGearHandler.AttachGear(helmet.GetComponent<GearPickup>().gear);
			}
		}
		health = setHealth;
		dead = setDead;
		isDown = setDown;
		// Restores normal ragdoll strength, which Die sets to zero, and resets the fall timer.
		ragdoll.notRagdollMultiplier = 1f;
		ragdoll.timeToFall = -1f;
	}

	private void Die(bool force = false)
	{
		// Die runs only with force set and only once; Kill passes its networkForce argument here.
		if (dead || !force)
		{
			return;
		}
		if (DieAction != null)
		{
			DieAction();
		}
		if (DieActionWithPlayer != null)
		{
			DieActionWithPlayer(player);
		}
		GameObject equipmentPickup = player.m_inventory.GetEquipmentPickup(Pickup.EquipSlots.WeaponSlot01);
		if (equipmentPickup)
		{
			Destroy(equipmentPickup);
		}
		equipmentPickup = player.m_inventory.GetEquipmentPickup(Pickup.EquipSlots.WeaponSlot02);
		if (equipmentPickup)
		{
			Destroy(equipmentPickup);
		}
		equipmentPickup = player.m_inventory.GetEquipmentPickup(Pickup.EquipSlots.WeaponSlot03);
		if (equipmentPickup)
		{
			Destroy(equipmentPickup);
		}
		// Drops all three weapon pickups and worn gear, then marks the player dead; the object is
		// removed after 10 seconds.
		health = 0f;
		player.m_characterGearHandler.RemoveGear(Gear.GearType.ARMOR);
		player.m_characterGearHandler.RemoveGear(Gear.GearType.HELMET);
		if (player == Player.localPlayer)
		{
			damageEffects.TakeDamage(Vector3.up * 50f, true);
			if (SFX)
			{
				SFX.TakeDamage();
				SFX.Die();
			}
			InventoryUI.instance.PlayLockoutScreen(UILockedOutScreen.LockedDoorMode.Death, 2f);
		}
		dead = true;
		ragdoll.notRagdollMultiplier = 0f;
		gameObject.FetchComponent<RemoveAfterSeconds>().seconds = 10f;
		sitting.GetOut();
	}

	private bool m_iDiedThisFrame;

	public void Kill(bool networkForce = false)
	{
		// Only one Kill per frame takes effect, so a player cannot be downed and killed by two
		// calls in the same frame.
		if (!m_iDiedThisFrame)
		{
			m_iDiedThisFrame = true;
			StartCoroutine(DontDieWhenDeadBecauseHealthShit());
			if (player && player.m_holding)
			{
				player.m_holding.isGMode = false;
			}
			if (!dead)
			{
				debugDeathEvent.Invoke();
				// A standing player is downed first; only a player who is already down can die
				// here, and only when networkForce is true.
				if (!isDown)
				{
					GetDowned();
				}
				else if (isDown)
				{
					Die(networkForce);
				}
				// Brief immunity after being downed or killed stops TakeDamage from changing
				// health for one second.
				MakeImmuneFor(1f);
			}
		}
	}

	public void GetDowned()
	{
		if (player == Player.localPlayer)
		{
			InventoryUI.SetState(state: false);
			// The first weapon slot is emptied and selected when the local player has living
			// teammates or the match is local.
			if (m_netPlayer && m_netPlayer.GetVeryAliveTeamMateCount() > 0 || !Landfall.Network.PhotonServerConnector.IsNetworkMatch)
			{
				Pickup weapon = player.m_inventory.GetEquipmentInSlot(Pickup.EquipSlots.WeaponSlot01);
				if (weapon)
				{
					player.m_inventory.RemoveAllAttatchmentsFromSlot(Pickup.EquipSlots.WeaponSlot01);
					player.m_interactionHandler.Drop(weapon.m_itemIndex, 1, dropEquipment: true, Pickup.EquipSlots.WeaponSlot01, dropSkin: false, takeAllFromStack: false);
				}
				player.m_weaponHandler.CurrentWeapon = Pickup.EquipSlots.WeaponSlot01;
			}
		}
		isDown = true;
		ragdoll.Fall(2f);
		if (Landfall.Network.PhotonServerConnector.IsNetworkMatch && m_netPlayer && m_netPlayer.GetVeryAliveTeamMateCount() > 0 && Landfall.Network.PhotonServerConnector.IsNetworkMatch)
		{
			// A player downed in a network match with living teammates gets 300 health.
			health = 300f;
		}
	}

	public void Ressurect()
	{
		// Revived players come back with 15 health and full ragdoll strength.
		health = 15f;
		isDown = false;
		dead = false;
		ragdoll.notRagdollMultiplier = 1f;
		isBeingHelpedUp = false;
	}

	/// <summary>
	/// Plays hit feedback, ragdoll and movement effects without changing health; hits above 80
	/// magnitude make the ragdoll fall for 0.5.
	/// </summary>
	public void DamagePlayer(float dmg, Vector3 dir)
	{
		Vector3 damage = dir.normalized * dmg;
		if (hasControll.hasControl || hasControll.hasVisualControl)
		{
			damageEffects.TakeDamage(damage, false);
			if (SFX)
			{
				SFX.TakeDamage();
			}
			if (isDown && m_downedEffect)
			{
				m_downedEffect.Pulse();
			}
		}
		if (damage.magnitude > 80f)
		{
			ragdoll.Fall(0.5f);
		}
		eyes.Blink();
		if (TakeDamageAction != null)
		{
			TakeDamageAction(damage, Vector3.zero, false, null);
		}
		MovementHandler movement = GetComponent<MovementHandler>();
		if (movement != null)
		{
			movement.TakeMovementDamage(damage.magnitude);
		}
	}

	public void AssignNewHealth(float newHealth, bool damage)
	{
		// Healing effects show only for real increases, e.g. health 90 to 120 shows 30, then
		// health is clamped to 100.
		if (newHealth > health && !damage)
		{
			ShowHealing(newHealth - health);
		}
		health = newHealth;
		health = Mathf.Clamp(health, -1f, 100f);
	}

	public void SyncNetworkHealth(float newHealth)
	{
		if (m_netPlayer != null)
		{
			m_netPlayer.RequestNewHealthState(newHealth);
		}
	}

	/// <summary>
	/// Waits the given delay, then applies the damage as down damage with no hit point.
	/// </summary>
	private IEnumerator DelayDamage(Vector3 damage, float delay)
	{
		yield return new WaitForSeconds(delay);
		TakeDamage(damage, Vector3.zero, downDamage: true, null, shouldDamageTimer: true, dealSelfDamage: false);
	}
}
