/*
 * Each test builds a fresh Level, stores it in the shared field that Hip and Touch read, then
 * drives the simulation with Engine.Step, Engine.Run and Input.SetKey and checks rigidbody
 * velocities and component fields. The expected numbers follow from a 0.02 s step, so each
 * asserted value can be traced as force times 20 times 0.02 per step.
 */
using FMODUnity;
using UnityEngine;
using Xunit;

public class MovementTests
{
	Level level;
	/// <summary>
	/// Looked up on every read, so it must only be used after level is assigned in the test.
	/// </summary>
	Rigidbody Hip => level.player.GetComponentInChildren<Hip>().GetComponent<Rigidbody>();

	/// <summary>
	/// Raises the collision message on the jump pad directly, so the pad reacts within the same
	/// frame without any physics contact.
	/// </summary>
	void Touch(Transform t) => level.jumpPad.gameObject.SendMessage("OnCollisionEnter", new Collision { transform = t });

	[Fact]
	public void Hover_wheels_push_the_car_up_damp_it_ground_the_wheels_and_steering_rolls_it()
	{
		level = Level.Build();
		Wheel wheel = level.wheels[0].GetComponent<Wheel>();
		// The expected velocity below nests two push-and-damp rounds: 0.28 x 0.95 = 0.266, plus
		// 0.28 = 0.546, times 0.95 is about 0.5187.
		Assert.Equal((0f, 0.5f), (wheel.sinceGrounded, wheel.groundAmount));
		// Each wheel pushes 1.4 x 20 x curve 0.5 x 0.02 and then damps the upward speed by 1 - 5 x 0.02 x 0.5.
		Assert.Equal((0.28f * 0.95f + 0.28f) * 0.95f, level.car.mainRig.velocity.y, 4);
		Assert.Equal(0, level.car.mainRig.angularVelocity.z);
		// Holding D for 0.04 s covers two steps and must give the rig a roll about z where it had
		// none.
		Input.SetKey(KeyCode.D, true);
		Engine.Run(0.04f);
		Assert.NotEqual(0, level.car.mainRig.angularVelocity.z);
	}

	[Fact]
	public void Without_ground_or_with_the_car_disabled_the_car_is_left_alone()
	{
		level = Level.Build();
		Rigidbody rig = level.car.mainRig;
		Vector3 v = rig.velocity;
		// One step with the car disabled and one with it moved to x 100, away from ground, must
		// both leave the velocity unchanged.
		level.car.enabled = false;
		Engine.Step();
		level.car.enabled = true;
		rig.transform.position = new Vector3(100, 1.5f, 0);
		Engine.Step();
		Assert.Equal(v, rig.velocity);
		// A wheel off the ground counts up sinceGrounded.
		Assert.True(level.wheels[0].GetComponent<Wheel>().sinceGrounded > 0);
	}

	[Fact]
	public void The_jetpack_stacks_uses_pushes_the_rig_lowers_sinceGrounded_within_0_5_to_25_and_decays()
	{
		level = Level.Build();
		// Two uses before a single step stack into one push.
		level.jetPack.Use(Hip, Vector3.forward);
		level.jetPack.Use(Hip, Vector3.forward);
		Engine.Step();
		Assert.Equal("(0.00, 1.00, 0.20)", Hip.velocity.ToString());
		Assert.Equal(0.5f, level.player.standingData.sinceGrounded);
		// 40 is above the allowed range, so the next step must clamp it to 25.
		level.player.standingData.sinceGrounded = 40;
		Engine.Step();
		Assert.Equal(25, level.player.standingData.sinceGrounded);
		// The second step adds 0.93 up and 0.19 forward, less than the first step's 1 and 0.2,
		// showing the decay.
		Assert.Equal(1 + 0.93f, Hip.velocity.y, 4);
		Assert.Equal(0.2f + 0.19f, Hip.velocity.z, 4);
	}

	[Fact]
	public void The_skydiver_is_launched_forward_on_start()
	{
		level = Level.Build();
		Assert.Equal(new Vector3(0, 0, 30), level.skydiver.velocity);
	}

	[Fact]
	public void The_jump_pad_launches_a_player_shakes_the_view_ignores_others_and_rests_0_3_s()
	{
		level = Level.Build();
		// Waiting 0.3 s first lets the pad's rest period lapse before the touches.
		Engine.Run(0.3f);
		// The car is touched first and must be ignored, as checked below by its unchanged x
		// velocity.
		Touch(level.car.transform);
		Touch(Hip.transform);
		// Jump 7, then force 10 x 20 x 0.02 now and force over time 5 x 20 x 0.02 in the next step.
		Assert.Equal(11, Hip.velocity.y, 3);
		Assert.Contains(RuntimeManager.played, s => s.path.EndsWith("jumpSound"));
		Engine.Step();
		Assert.Equal(13, Hip.velocity.y, 3);
		Assert.True(level.player.GetComponentInChildren<WobbleShake>().offset.y > 0);
		Assert.Equal(0, level.car.mainRig.velocity.x);
		// A second touch inside the 0.3 s rest must not add speed.
		Touch(Hip.transform);
		Assert.Equal(13, Hip.velocity.y, 3);
	}

	[Fact]
	public void Knockback_pushes_every_rig_at_once_and_over_time_until_the_force_is_under_0_1()
	{
		level = Level.Build();
		PlayerKnockback knockback = level.player.GetComponent<PlayerKnockback>();
		knockback.AddForce(Vector3.forward);
		// AddForce changes every rig at once, with no step needed: 0.4 along z each.
		Assert.All(level.player.GetComponent<RigidbodyHolder>().AllRigs, r => Assert.Equal(0.4f, r.velocity.z, 4));
		knockback.AddForceOverTime(Vector3.forward);
		// Two seconds outlasts the 15 decaying steps noted below.
		Engine.Run(2);
		// 0.4 x (1 + 0.85 + ... + 0.85^14): the 15 steps whose force is still over 0.1.
		Assert.Equal(0.4f + 0.4f * (1 - 0.0873542f) / 0.15f, Hip.velocity.z, 3);
	}

	[Fact]
	public void Flagged_local_angles_are_zero_after_LateUpdate_and_the_others_kept()
	{
		level = Level.Build();
		Engine.Step();
		// The flagged angles are zeroed and only the y angle of 20 survives.
		Assert.Equal(new Vector3(0, 20, 0), level.turret.transform.localEulerAngles);
	}
}
