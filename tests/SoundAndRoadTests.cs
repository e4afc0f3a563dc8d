/*
 * The tests read RuntimeManager.played, the list of played sound events, to check each event's
 * path, position and volume. Other checks read the marker lists of the level's roads.
 */
using System.Linq;
using System.Reflection;
using FMODUnity;
using UnityEngine;
using Xunit;

public class SoundAndRoadTests
{
	Level level;

	[Fact]
	public void Each_interface_sound_method_plays_its_own_path_at_the_object()
	{
		level = Level.Build();
		// Reflection calls every public method whose name starts with Play, passing no arguments.
		foreach (MethodInfo play in typeof(InterfaceSoundHandler).GetMethods().Where(m => m.Name.StartsWith("Play")))
			play.Invoke(level.interfaceSounds, null);
		// 18 distinct UI event paths must result.
		Assert.Equal(18, RuntimeManager.played.Select(s => s.path).Distinct().Count(p => p.StartsWith("event:/UI/")));
		Assert.All(RuntimeManager.played, s => Assert.Equal(level.interfaceSounds.transform.position, s.position));
	}

	[Fact]
	public void Player_sounds_jump_and_land_at_the_camera_and_step_by_material_and_gait()
	{
		level = Level.Build();
		PlayerSounds sounds = level.player.GetComponent<PlayerSounds>();
		sounds.Jump();
		sounds.Land();
		// Jump and land play at the camera height of 1.7.
		Assert.All(RuntimeManager.played, s => Assert.Equal(new Vector3(0, 1.7f, 0), s.position));
		sounds.Footstep(0, Vector3.zero);
		sounds.Footstep(3, Vector3.zero);
		sounds.Footstep(7, Vector3.zero);
		// Holding shift for one step switches the gait before the last two footsteps.
		Input.SetKey(KeyCode.LeftShift, true);
		Engine.Step();
		sounds.Footstep(6, Vector3.zero);
		sounds.Footstep(3, Vector3.zero);
		// Skip(2) drops jump and land; five footsteps yield four sounds, so one material index
		// plays nothing. Metal is 0.05 walking and 0.5 running.
		Assert.Equal(new[] { 0.1f, 0.05f, 1, 0.5f }, RuntimeManager.played.Skip(2).Select(s => s.volume));
		Assert.Equal(new[] { "stepGround", "stepMetal", "stepAsphalt", "stepMetal" }, RuntimeManager.played.Skip(2).Select(s => s.path.Split('/').Last()));
	}

	[Fact]
	public void Each_roads_markers_become_its_points_in_order_whether_it_had_more_or_fewer()
	{
		level = Level.Build();
		// Markers must match the road's points in order, three spaced 5 apart here and four on the
		// second road.
		Assert.Equal("(0.00, 0.00, 0.00) (0.00, 0.00, 5.00) (0.00, 0.00, 10.00)", string.Join(" ", level.roads[0].road.markers));
		Assert.Equal("(10.00, 0.00, 0.00) (10.00, 0.00, 5.00) (10.00, 0.00, 10.00) (10.00, 0.00, 15.00)", string.Join(" ", level.roads[1].road.markers));
	}
}
