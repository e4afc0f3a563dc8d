/*
 * Checks the hit-marker HUD driven by a raised hitmark action: which marker ring shows, where,
 * with what text and scale, and how long it stays. Also checks the character view's render
 * texture.
 */
using System.Threading;
using TMPro;
using UnityEngine;
using Xunit;

public class HudTests
{
	Level level;
	static readonly Vector3 Ahead = new Vector3(0, 1.7f, 10);
	Hitmark Hud(Player p) => p.GetComponentInChildren<Hitmark>();
	static string Text(RectTransform mark) => mark.GetComponentInChildren<TextMeshProUGUI>().text;

	void Raise(Vector3 at, float dmg, float multiplier, Damagable target = null) => level.player.GetComponentInChildren<Player2dSFX>().hitmarkAction(at, dmg, multiplier, target, 0);

	[Fact]
	public void A_hit_shows_a_marker_with_damage_and_DPS_that_hides_after_0_2_s_and_the_DPS_drops_after_a_second()
	{
		level = Level.Build();
		Raise(Ahead, 40, 1);
		RectTransform mark = Hud(level.player).markObject[1].trans;
		Assert.True(mark.gameObject.activeSelf);
		Assert.Equal(("HitmarkAnim", 1f), (mark.GetComponent<Animator>().playedState, mark.localScale.x));
		// This is the screen centre of the stub's 1920 by 1080 camera at depth 10, so the point
		// lies straight ahead of it.
		Assert.Equal("(960.00, 540.00, 10.00)", mark.position.ToString());
		// 40 raw damage shows as 26, the same 0.65 of raw that health loses.
		Assert.Equal("DMG: 26\nDPS: 26", Text(mark));
		Assert.Equal(26, level.player.stats.dps, 3);
		Assert.DoesNotContain(Hud(level.teammate).markObject, m => m.trans.gameObject.activeSelf);
		// At 0.18 s the marker still shows and at 0.22 s in all it is hidden, bracketing its 0.2
		// s.
		Engine.Run(0.18f);
		Assert.True(mark.gameObject.activeSelf);
		Engine.Run(0.04f);
		Assert.False(mark.gameObject.activeSelf);
		// The DPS drop is waited for in wall-clock time, because the single Step after the sleep
		// advances game time by only 0.02 s.
		Thread.Sleep(1100);
		Engine.Step();
		Assert.Equal(0, level.player.stats.dps, 3);
	}

	[Fact]
	public void Multipliers_over_1_2_use_the_HS_ring_and_a_point_behind_the_camera_is_hidden()
	{
		level = Level.Build();
		Hitmark hud = Hud(level.player);
		Raise(Ahead, 40, 1.5f);
		// The negated point has negative depth in camera space, and its marker stays hidden.
		Raise(-Ahead, 200, 2);
		Assert.True(hud.markObjectHS[1].trans.gameObject.activeSelf);
		Assert.False(hud.markObjectHS[0].trans.gameObject.activeSelf);
		Assert.Equal((1.5f, 3f), (hud.markObjectHS[1].trans.localScale.x, hud.markObjectHS[0].trans.localScale.x));
		Assert.DoesNotContain(hud.markObject, m => m.trans.gameObject.activeSelf);
	}

	[Fact]
	public void With_showTargetHP_the_hit_players_health_replaces_the_damage_text()
	{
		level = Level.Build();
		Hud(level.player).showTargetHP = true;
		level.teammate.GetComponent<PlayerDeath>().health = 40;
		Raise(Ahead, 40, 1, level.teammate.GetComponentInChildren<Damagable>());
		Assert.Equal("40%", Text(Hud(level.player).markObject[1].trans));
	}

	[Fact]
	public void The_character_view_shows_a_texture_of_its_pixel_size_that_the_UI_camera_renders()
	{
		level = Level.Build();
		RenderTexture rt = (RenderTexture)level.characterView.texture;
		Assert.Equal((512, 1024), (rt.width, rt.height));
		Assert.Same(rt, level.player.GetComponentInChildren<UICharacterCamera>().GetComponent<Camera>().targetTexture);
	}
}
