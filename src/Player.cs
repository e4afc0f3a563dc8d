using UnityEngine;

/// <summary>
/// The player's root. It finds its parts on its object and children, and becomes localPlayer in
/// Awake when its HasControl has control.
/// </summary>
public class Player : MonoBehaviour
{
	public static Player localPlayer;

	public PlayerStats stats = new PlayerStats();

	public PlayerCamera m_playerCamera;

	public Transform yRot;

	public WeaponHandler m_weaponHandler;

	public Inventory m_inventory;

	public CharacterGearHandler m_characterGearHandler;

	public Holding m_holding;

	public InteractionHandler m_interactionHandler;

	public StandingDataHandler standingData;

	private void Awake()
	{
		if (GetComponent<HasControl>().hasControl)
		{
			localPlayer = this;
		}
		m_playerCamera = GetComponentInChildren<PlayerCamera>(includeInactive: true);
		yRot = transform;
		m_weaponHandler = GetComponent<WeaponHandler>();
		m_inventory = GetComponent<Inventory>();
		m_characterGearHandler = GetComponent<CharacterGearHandler>();
		m_holding = GetComponent<Holding>();
		m_interactionHandler = GetComponent<InteractionHandler>();
		standingData = GetComponent<StandingDataHandler>();
	}
}
