// The start: builds the level, runs it on the engine stand-in's loop, delivers what the engine and
// the rest of the game would (keys, pointer, a collision, hits), and prints what each script did.
using System;
using System.Linq;
using System.Reflection;
using FMODUnity;
using UnityEngine;
using UnityEngine.EventSystems;

// Build has already run one frame, so the first values printed come after that frame.
Level level = Level.Build();
Player player = level.player;
PlayerDeath death = player.GetComponent<PlayerDeath>();
Rigidbody hip = player.GetComponentInChildren<Hip>().GetComponent<Rigidbody>();
// The cast throws if the view's texture is not a RenderTexture.
RenderTexture rt = (RenderTexture)level.characterView.texture;
Console.WriteLine($"inventory character view: {rt.width}x{rt.height} texture, filmed by the UI camera: {player.GetComponentInChildren<UICharacterCamera>().GetComponent<Camera>().targetTexture == rt}");

Wheel wheel = level.wheels[0].GetComponent<Wheel>();
Console.WriteLine($"hover wheels: car velocity {level.car.mainRig.velocity}, wheel sinceGrounded {wheel.sinceGrounded}, groundAmount {wheel.groundAmount:F2}");
Engine.Run(0.5f);
level.jetPack.Use(hip, Vector3.forward);
Engine.Step();
Console.WriteLine($"jetpack: hip velocity {hip.velocity}, sinceGrounded {player.standingData.sinceGrounded:F2}");
Console.WriteLine($"skydive launch: skydiver velocity {level.skydiver.velocity}, position {level.skydiver.transform.position}");
// This delivers the jump pad's collision as the engine would, with the hip as the thing that
// collided.
level.jumpPad.gameObject.SendMessage("OnCollisionEnter", new Collision { transform = hip.transform });
Engine.Step();
Console.WriteLine($"jump pad: hip velocity {hip.velocity}, view shaken {player.GetComponentInChildren<WobbleShake>().offset}");
Engine.Run(1);
Console.WriteLine($"knockback: hip velocity {hip.velocity} after the force over time");
Console.WriteLine($"ignore local axis: turret angles {level.turret.transform.localEulerAngles}");

// Escape is held for exactly one step and then released.
Input.SetKey(KeyCode.Escape, true);
Engine.Step();
Input.SetKey(KeyCode.Escape, false);
Console.WriteLine($"in-game menu: Escape pressed, menu {MenuState.CurrentMenuState}");
level.menu.SetEscape();
Engine.Step();
Console.WriteLine($"in-game menu: SetEscape, menu {MenuState.CurrentMenuState}");
// Space stays held for 0.1 s of frames, so keyEvents shows how many times the key event fired
// while it was down.
Input.SetKey(KeyCode.Space, true);
Engine.Run(0.1f);
Input.SetKey(KeyCode.Space, false);
Console.WriteLine($"key event: fired {level.keyEvents} time(s) while Space was held");
level.door.Interact();
level.door.Interact();
Console.WriteLine($"interactable: prompt \"{level.door.PromptText}\", fired {level.doorEvents} time(s) for two uses");
GameObject button = level.button.gameObject;
button.GetComponent<IPointerEnterHandler>().OnPointerEnter(new PointerEventData());
Engine.Run(1);
// The scale is sampled after one second of hover and again one step after the click.
float hovered = button.transform.localScale.x;
level.button.onClick.Invoke();
Engine.Step();
float clicked = button.transform.localScale.x;
button.GetComponent<IPointerExitHandler>().OnPointerExit(new PointerEventData());
Engine.Run(1);
Console.WriteLine($"wobble button: hovered {hovered:F3}, clicked {clicked:F3}, left {button.transform.localScale.x:F3}");

// Every public method whose name starts with "Play" is called with no arguments, so any such
// method that takes parameters makes Invoke throw. The paths counted are the "event:/UI" ones that
// Build gave out.
foreach (MethodInfo play in typeof(InterfaceSoundHandler).GetMethods().Where(m => m.Name.StartsWith("Play")))
	play.Invoke(level.interfaceSounds, null);
Console.WriteLine($"interface sounds: {RuntimeManager.played.Count(p => p.path.StartsWith("event:/UI"))} played");
PlayerSounds sounds = player.GetComponent<PlayerSounds>();
sounds.Jump();
sounds.Land();
// Footstep ids 0 to 7 are tried, and only plays whose paths start with "event:/Player/step" are
// counted.
for (int id = 0; id < 8; id++)
	sounds.Footstep(id, player.transform.position);
Console.WriteLine($"player sounds: {RuntimeManager.played.Count(p => p.path.StartsWith("event:/Player/step"))} of 8 footsteps played");
foreach (var road in level.roads)
	Console.WriteLine($"roads from points: {road.gameObject.name} markers {string.Join(" ", road.road.markers)}");

Player2dSFX sfx = player.GetComponentInChildren<Player2dSFX>();
Damagable target = level.teammate.GetComponentInChildren<Damagable>();
// The point (0, 0, 10) is where Build put the teammate, whose Damagable is passed as the target.
sfx.hitmarkAction(player.transform.position + Vector3.forward * 10, 40, 1, target, 0);
Engine.Step();
// This is the second marker of the pool of three that Build made.
var marker = player.GetComponentInChildren<Hitmark>().markObject[1].trans;
Console.WriteLine($"hit marker: shown {marker.gameObject.activeSelf}, scale {marker.localScale.x:F2}, at {marker.position}, text \"{marker.GetComponentInChildren<TMPro.TextMeshProUGUI>().text.Replace("\n", " ")}\", stats DPS {player.stats.dps}");

death.TakeDamage(Vector3.forward * 100, Vector3.zero);
Console.WriteLine($"damage: a hit of 100 leaves {death.health}, screen effect {player.GetComponent<DamageEffects>().strength:F2}, eyes shut {player.GetComponentInChildren<Eyes>().closedTime > 0}");
death.Heal(20);
Console.WriteLine($"healing: Heal(20) gives {death.health}, healing particles {death.healingPart.particleCount}, missing HP {death.MissingHP()}");
death.DamagePlayer(90, -Vector3.forward);
Console.WriteLine($"damage feedback: health still {death.health}, ragdoll falls for {player.GetComponent<RagdollHandler>().timeToFall:F2} s");
// A hit of magnitude 200, after the earlier damage, is meant to bring the player down. The print
// then checks that the rifle slot is empty.
death.TakeDamage(Vector3.forward * 200, Vector3.zero);
Console.WriteLine($"down: health {death.health}, down {death.isDown}, inventory open {InventoryUI.instance.isOpen}, rifle dropped {!player.m_inventory.GetEquipmentInSlot(Pickup.EquipSlots.WeaponSlot01)}");
death.Ressurect();
Console.WriteLine($"revive: down {death.isDown}, health {death.health}");
Engine.Run(1.2f);
death.TakeDamage(Vector3.forward * 200, Vector3.zero);
Engine.Step();
Console.WriteLine($"death: dead {death.dead}, pistol destroyed {!player.m_inventory.GetEquipmentPickup(Pickup.EquipSlots.WeaponSlot02)}, armour worn {player.m_characterGearHandler.worn[0] != null}, lockout shown {InventoryUI.instance.GetComponentInChildren<UILockedOutScreen>() != null}");
// !player turns true once the object is destroyed, because UnityEngine.Object converts to false
// after destruction.
Engine.Run(10);
Console.WriteLine($"death: body removed after 10 s {!player}");

// The rebuild resets the statics and turns IsNetworkMatch on. Health changes then go through
// NetworkPlayer.RequestNewHealthState and the match server's reply.
level = Level.Build(networkMatch: true);
death = level.player.GetComponent<PlayerDeath>();
death.TakeDamage(Vector3.forward * 100, Vector3.zero);
Console.WriteLine($"network: an ordinary hit on the local player leaves {death.health}");
death.TakeDamage(Vector3.forward * 100, Vector3.zero, downDamage: true);
death.Heal(10);
Console.WriteLine($"network: after down damage and Heal(10) through the match server, health {death.health}");
death.SetAliveState(false, true, 0);
// Both NetworkPlayers keep the default team 0. The teammate therefore counts for
// GetVeryAliveTeamMateCount unless it is down, dead or died locally.
death.GetDowned();
Console.WriteLine($"network: downed with a very alive teammate, health {death.health}");
