// The objects that a level would hold, built once in code with the components and inspector values
// that a scene would give them; art is left out. The start and the tests both run through this.
using System;
using System.Reflection;
using EasyRoads3Dv3;
using FMODUnity;
using Landfall.Network;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps a handle on each built object so the start and the tests can drive and inspect it.
/// keyEvents and doorEvents count how often the listeners added in Build have fired.
/// </summary>
public class Level
{
	/// <summary>
	/// player is built with control and teammate without it. Player's Awake reads HasControl, so
	/// only player becomes Player.localPlayer.
	/// </summary>
	public Player player, teammate;
	public RawImage characterView;
	public JumpPlatform jumpPad;
	public Car car;
	public HoverRaycaster[] wheels;
	public JetPack jetPack;
	public Rigidbody skydiver;
	public IgnoreLocalAxis turret;
	public InGameMenuTransitions menu;
	public InterfaceSoundHandler interfaceSounds;
	public Button button;
	public InputEvent keyEvent;
	public InteractableEvent door;
	public ERModularRoad[] roads;
	public int keyEvents, doorEvents;

	/// Builds the level, offline or as a joined network match that has started, and runs its first frame.
	public static Level Build(bool networkMatch = false)
	{
		// These statics keep their values from one build to the next, so each one is set here.
		// Program builds a networked level after the offline one. Clearing RuntimeManager.played
		// means the sound counts only see plays from this build.
		Engine.Reset();
		RuntimeManager.played.Clear();
		PhotonServerConnector.IsNetworkMatch = networkMatch;
		ClientGameHandler.CurrentGameState = GameState.Started;
		MenuState.CurrentMenuState = MenuState.TABGMenuState.Main;
		MapHandler.isMiniMap = false;
		Level l = new Level();
		l.player = BuildPlayer("Player", true, Vector3.zero);
		// The teammate stands at (0, 0, 10). Program's hit at player.position + forward * 10 lands
		// at exactly this point.
		l.teammate = BuildPlayer("Teammate", false, new Vector3(0, 0, 10));
		// PhotonServerHandler's Awake stores it in the static instance.
		new GameObject("Network").AddComponent<PhotonServerHandler>();

		GameObject ui = new GameObject("InventoryUI");
		ui.AddComponent<Canvas>().scaleFactor = 2;
		// InventoryUI's Awake sets InventoryUI.instance, which Program reads later.
		ui.AddComponent<InventoryUI>();
		GameObject downed = Child(ui, "Downed");
		downed.AddComponent<Downedtexttag>();
		// SendImpulse.Pulse calls ScaleShake.AddForce, which adds forceToAdd to the velocity. With
		// -1 each pulse first pushes the scale down, and the spring then pulls it back to its
		// target.
		downed.AddComponent<ScaleShake>().forceToAdd = -1;
		downed.AddComponent<SendImpulse>();
		// The lockout screen starts inactive. InventoryUI.PlayLockoutScreen finds it with
		// includeInactive and turns it on.
		Child(ui, "Lockout").AddComponent<UILockedOutScreen>().gameObject.SetActive(false);
		// RectTransform is passed as a component type so that this transform is a RectTransform,
		// which the cast on the next line needs.
		GameObject view = Child(ui, "CharacterView", typeof(RectTransform));
		((RectTransform)view.transform).rect = new Rect(0, 0, 256, 512);
		l.characterView = view.AddComponent<RawImage>();
		view.AddComponent<InvetoryCharacterRT>();

		GameObject pad = new GameObject("JumpPad");
		l.jumpPad = pad.AddComponent<JumpPlatform>();
		l.jumpPad.force = 10;
		l.jumpPad.forceOverTime = 5;
		// AddScreenShake.DoShake shakes Player.localPlayer's WobbleShake, so it depends on the
		// controlled player built above.
		pad.AddComponent<AddScreenShake>();

		GameObject ground = new GameObject("Ground");
		// The box is 1 high and centred at y = -0.5, so its top lies at y = 0. It spans x 10 to 30
		// and z -10 to 10, and the car starts 1.5 above that top.
		ground.transform.position = new Vector3(20, -0.5f, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
		GameObject car = new GameObject("Car");
		car.transform.position = new Vector3(20, 1.5f, 0);
		l.car = car.AddComponent<Car>();
		l.car.mainRig = car.AddComponent<Rigidbody>();
		l.car.input = car.AddComponent<InputHandler>();
		// The left wheel sits at local x = -1 and the right wheel at x = 1.
		l.wheels = new[] { Wheel(car, -1, false), Wheel(car, 1, true) };

		l.jetPack = Child(l.player.gameObject, "JetPack").AddComponent<JetPack>();
		GameObject skydiver = new GameObject("Skydiver");
		l.skydiver = skydiver.AddComponent<Rigidbody>();
		// Skydiving.Launch adds direction * launchSpeed (30) as a velocity change to every
		// rigidbody on this object and its children, which here is just the one rigidbody.
		skydiver.AddComponent<Skydiving>();
		skydiver.AddComponent<Jump>();
		GameObject turret = new GameObject("Turret");
		// The turret starts turned on all three axes, so the printed angles show what the x and z
		// flags leave.
		turret.transform.localEulerAngles = new Vector3(10, 20, 30);
		l.turret = turret.AddComponent<IgnoreLocalAxis>();
		l.turret.x = l.turret.z = true;

		GameObject menu = new GameObject("Menu");
		GameObject escapeMenu = Child(menu, "EscapeMenu");
		// The escape menu starts hidden. MenuTransitions.GoToEscape shows it and sets MenuState to
		// Escape, and GoToMain reverses both.
		escapeMenu.SetActive(false);
		menu.AddComponent<MenuTransitions>().escapeMenu = escapeMenu;
		l.menu = menu.AddComponent<InGameMenuTransitions>();
		// Each EventRef field of the handler becomes "event:/UI/<field name>". Program counts
		// interface plays by that prefix.
		l.interfaceSounds = EventPaths(menu.AddComponent<InterfaceSoundHandler>(), "UI");
		GameObject button = new GameObject("Button");
		l.button = button.AddComponent<Button>();
		button.AddComponent<HoverEvent_WobbleButton>();
		l.keyEvent = new GameObject("KeyEvent").AddComponent<InputEvent>();
		l.keyEvent.keyCode = KeyCode.Space;
		// This listener counts each firing of the key event, and Program prints the count after
		// holding Space.
		l.keyEvent.inputEvent.AddListener(() => l.keyEvents++);
		l.door = new GameObject("Door").AddComponent<InteractableEvent>();
		l.door.promt = "Press {0} to open";
		l.door.interactEvent.AddListener(() => l.doorEvents++);

		GameObject points = new GameObject("RoadPoints");
		// Road takes its index from the child count. The first call gives "Road0": 3 points at x 0
		// and z 0, 5, 10, with 4 markers. The second gives "Road1": 4 points at x 10 and z 0 to
		// 15, with 2 markers.
		l.roads = new[] { Road(points, 4, 3), Road(points, 2, 4) };
		points.AddComponent<PointsIntoRoad>().modularRoad = l.roads;
		Engine.Step();
		return l;
	}

	/// <summary>
	/// Puts every component that Player's Awake looks up on the root object, adds the body, camera,
	/// HUD and equipment as children, and returns the Player.
	/// </summary>
	static Player BuildPlayer(string name, bool control, Vector3 at)
	{
		GameObject root = new GameObject(name);
		root.transform.position = at;
		root.AddComponent<HasControl>().hasControl = control;
		Player player = root.AddComponent<Player>();
		PlayerDeath death = root.AddComponent<PlayerDeath>();
		root.AddComponent<RigidbodyHolder>();
		root.AddComponent<PlayerKnockback>();
		root.AddComponent<MovementHandler>();
		root.AddComponent<StandingDataHandler>();
		root.AddComponent<InputHandler>();
		EventPaths(root.AddComponent<PlayerSounds>(), "Player");
		root.AddComponent<RagdollHandler>();
		root.AddComponent<DamageEffects>();
		root.AddComponent<Holding>();
		root.AddComponent<Sitting>();
		root.AddComponent<Standing>();
		root.AddComponent<WeaponHandler>();
		root.AddComponent<Inventory>();
		CharacterGearHandler gear = root.AddComponent<CharacterGearHandler>();
		root.AddComponent<InteractionHandler>();
		// Owner 1 is the controlled player and owner 2 the other one. InternalNetworkOwner.IsMine
		// compares these IDs with the local player's, so only the controlled player's objects
		// count as its own.
		root.AddComponent<NetworkPlayer>().OwnerID = (byte)(control ? 1 : 2);

		// RigidbodyHolder gathers rigidbodies from the root and its children. That makes the Hip
		// and Head rigidbodies the ones that MovementHandler.Jump pushes.
		GameObject hip = Child(root, "Hip");
		hip.AddComponent<Hip>();
		hip.AddComponent<Rigidbody>();
		hip.AddComponent<Damagable>();
		GameObject head = Child(root, "Head");
		head.transform.localPosition = new Vector3(0, 1.6f, 0);
		head.AddComponent<Rigidbody>();
		head.AddComponent<Eyes>();
		GameObject fx = Child(root, "HealingParticles");
		// All three healing fields point to particle systems on the same child object.
		death.healingPart = fx.AddComponent<ParticleSystem>();
		death.bodyHealingPart = fx.AddComponent<ParticleSystem>();
		death.bodyHealingPartFull = fx.AddComponent<ParticleSystem>();
		GameObject cam = Child(root, "Camera");
		cam.transform.localPosition = new Vector3(0, 1.7f, 0);
		cam.AddComponent<PlayerCamera>();
		cam.AddComponent<Camera>();
		cam.AddComponent<WobbleShake>();
		GameObject uiCam = Child(root, "UICharacterCamera");
		uiCam.AddComponent<UICharacterCamera>();
		uiCam.AddComponent<Camera>();
		EventPaths(Child(root, "SFX").AddComponent<Player2dSFX>(), "Player");
		GameObject hud = Child(root, "HUD");
		hud.AddComponent<Canvas>();
		Hitmark hitmark = hud.AddComponent<Hitmark>();
		// These are pools of 3 normal markers and 2 headshot markers. Program reads markObject[1],
		// the second normal marker.
		hitmark.markObject = Markers(hud, 3);
		hitmark.markObjectHS = Markers(hud, 2);
		hitmark.showDmgNumbers = true;

		// The Scope is a Pickup under the rifle, so Inventory.RemoveAllAttatchmentsFromSlot treats
		// it as an attachment and moves it to the player root.
		Child(Item<Pickup>(root, "Rifle", Pickup.EquipSlots.WeaponSlot01).gameObject, "Scope").AddComponent<Pickup>();
		Item<Pickup>(root, "Pistol", Pickup.EquipSlots.WeaponSlot02).gameObject.SetActive(false);
		// A new Gear has the first enum value, ARMOR (0), so the armour goes to worn[0]. The
		// helmet is set to HELMET and goes to worn[1].
		gear.AttachGear(Item<GearPickup>(root, "Armour", Pickup.EquipSlots.ArmorSlot).gear);
		GearPickup helmet = Item<GearPickup>(root, "Helmet", Pickup.EquipSlots.HeadSlot);
		helmet.gear.gearType = Gear.GearType.HELMET;
		gear.AttachGear(helmet.gear);
		return player;
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject g = new GameObject(name, components);
		g.transform.SetParent(parent.transform);
		return g;
	}

	/// <summary>
	/// Needs an Inventory already on the player. The slot's int value indexes equipment, so the
	/// five EquipSlots values 0 to 4 fit its length of 5.
	/// </summary>
	static T Item<T>(GameObject player, string name, Pickup.EquipSlots slot) where T : Pickup, new()
	{
		T item = Child(player, name).AddComponent<T>();
		player.GetComponent<Inventory>().equipment[(int)slot] = item;
		return item;
	}

	/// Gives each event path of the script its own path, named after the field.
	static T EventPaths<T>(T script, string folder)
	{
		// The lookup uses the static type T and covers only its public fields. For example,
		// Player2dSFX.dieSound gets "event:/Player/dieSound".
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.IsDefined(typeof(EventRefAttribute)))
				f.SetValue(script, $"event:/{folder}/{f.Name}");
		return script;
	}

	static HitmarkInstance[] Markers(GameObject hud, int count)
	{
		HitmarkInstance[] pool = new HitmarkInstance[count];
		for (int i = 0; i < count; i++)
		{
			GameObject mark = Child(hud, "Marker", typeof(RectTransform));
			mark.AddComponent<Animator>();
			Child(mark, "Text").AddComponent<TextMeshProUGUI>();
			mark.SetActive(false);
			// Each pool entry gets only the marker's RectTransform, and cor stays null until a
			// coroutine is assigned.
			pool[i] = new HitmarkInstance { trans = (RectTransform)mark.transform };
		}
		return pool;
	}

	static HoverRaycaster Wheel(GameObject car, float x, bool right)
	{
		GameObject w = Child(car, right ? "WheelR" : "WheelL");
		w.transform.localPosition = new Vector3(x, 0, 0);
		w.AddComponent<Wheel>();
		HoverRaycaster h = w.AddComponent<HoverRaycaster>();
		h.hoverMask = 1;
		h.hoverCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(3, 0));
		h.hoverForce = 20;
		h.hoverDrag = 5;
		h.rightWheel = right;
		return h;
	}

	/// A road of that many markers, and a child of points holding that many points for it.
	static ERModularRoad Road(GameObject points, int markers, int count)
	{
		// The current child count becomes the road's index, so each call gets a new name and is
		// placed 10 further along x.
		int i = points.transform.childCount;
		GameObject line = Child(points, "Road" + i);
		for (int j = 0; j < count; j++)
			Child(line, "Point" + j).transform.localPosition = new Vector3(i * 10, 0, j * 5);
		// The road object is created at the top level, not under points, and all of its markers
		// start at Vector3.zero.
		ERModularRoad road = new GameObject("Road" + i).AddComponent<ERModularRoad>();
		for (int j = 0; j < markers; j++)
			road.road.AddMarker(Vector3.zero);
		return road;
	}
}
