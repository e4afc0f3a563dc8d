/*
 * Plays the player's FMOD one-shot sounds: jump and landing at the camera position, and footsteps
 * at a given point, chosen by surface ID. Start must run first, because it finds the camera,
 * including an inactive one, and the input handler that footsteps read.
 */
using FMODUnity;
using UnityEngine;

public class PlayerSounds : MonoBehaviour
{
	private PlayerCamera soundPos;

	[EventRef]
	public string jumpSound;

	[EventRef]
	public string landSound;

	[EventRef]
	public string stepGround;

	[EventRef]
	public string stepStone;

	[EventRef]
	public string stepWood;

	[EventRef]
	public string stepMetal;

	[EventRef]
	public string stepMeat;

	[EventRef]
	public string stepWater;

	[EventRef]
	public string stepAsphalt;

	private InputHandler input;

	private void Start()
	{
		soundPos = GetComponentInChildren<PlayerCamera>(includeInactive: true);
		input = GetComponent<InputHandler>();
	}

	public void Jump()
	{
		RuntimeManager.PlayOneShot(jumpSound, soundPos.transform.position);
	}

	public void Land()
	{
		RuntimeManager.PlayOneShot(landSound, soundPos.transform.position);
	}

	public void Footstep(int hitMaterialID, Vector3 playPosition)
	{
		// Footsteps are full volume only while sprinting, otherwise 0.1.
		float volume = 1f;
		if (!input.isSpringting)
		{
			volume = 0.1f;
		}
		// Surface IDs 0 to 6 select ground, stone, wood, metal, meat, water and asphalt; any other
		// ID plays nothing.
		switch (hitMaterialID)
		{
		case 0:
			RuntimeManager.PlayOneShot(stepGround, playPosition, volume);
			break;
		case 1:
			RuntimeManager.PlayOneShot(stepStone, playPosition, volume);
			break;
		case 2:
			RuntimeManager.PlayOneShot(stepWood, playPosition, volume);
			break;
		case 3:
			// Metal steps are halved again, so a walking step on metal plays at 0.05.
			RuntimeManager.PlayOneShot(stepMetal, playPosition, volume * 0.5f);
			break;
		case 4:
			RuntimeManager.PlayOneShot(stepMeat, playPosition, volume);
			break;
		case 5:
			RuntimeManager.PlayOneShot(stepWater, playPosition, volume);
			break;
		case 6:
			RuntimeManager.PlayOneShot(stepAsphalt, playPosition, volume);
			break;
		}
	}
}
