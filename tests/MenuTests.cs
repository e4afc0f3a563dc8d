using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static MenuState.TABGMenuState;

public class MenuTests
{
	Level level;

	/// <summary>
	/// The key is held through exactly one Step, the frame that reports it down, then released so
	/// that the next press counts as new.
	/// </summary>
	void PressEscape()
	{
		Input.SetKey(KeyCode.Escape, true);
		Engine.Step();
		Input.SetKey(KeyCode.Escape, false);
	}

	[Fact]
	public void Escape_opens_the_escape_menu_and_SetEscape_goes_back_to_main_the_next_frame()
	{
		level = Level.Build();
		GameObject escapeMenu = level.menu.GetComponent<MenuTransitions>().escapeMenu;
		PressEscape();
		Assert.Equal((Escape, true), (MenuState.CurrentMenuState, escapeMenu.activeSelf));
		level.menu.SetEscape();
		Engine.Step();
		Assert.Equal((Main, false), (MenuState.CurrentMenuState, escapeMenu.activeSelf));
	}

	[Fact]
	public void Options_goes_to_escape_and_a_SetEscape_waits_while_the_minimap_is_open()
	{
		level = Level.Build();
		MenuState.CurrentMenuState = Options;
		PressEscape();
		Assert.Equal(Escape, MenuState.CurrentMenuState);
		// The minimap flag is static, so it is set back to false before the test ends.
		Landfall.Network.MapHandler.isMiniMap = true;
		level.menu.SetEscape();
		Engine.Step();
		Assert.Equal(Escape, MenuState.CurrentMenuState);
		Landfall.Network.MapHandler.isMiniMap = false;
		Engine.Step();
		Assert.Equal(Main, MenuState.CurrentMenuState);
	}

	[Fact]
	public void The_key_event_fires_once_for_a_held_key_and_on_Call()
	{
		level = Level.Build();
		Input.SetKey(KeyCode.Space, true);
		// Five frames with Space held raise the event once, since a key reads as down only in its
		// first frame.
		Engine.Run(0.1f);
		Assert.Equal(1, level.keyEvents);
		level.keyEvent.Call();
		Assert.Equal(2, level.keyEvents);
	}

	[Fact]
	public void The_prompt_names_the_interact_key_and_oneUse_fires_once_else_every_time()
	{
		level = Level.Build();
		Assert.Equal("Press E to open", level.door.PromptText);
		level.door.Interact();
		level.door.Interact();
		Assert.Equal(1, level.doorEvents);
		level.door.oneUse = false;
		level.door.Interact();
		level.door.Interact();
		Assert.Equal(3, level.doorEvents);
	}

	[Fact]
	public void The_wobble_button_grows_on_enter_shrinks_on_exit_and_a_click_kicks_it()
	{
		level = Level.Build();
		Transform button = level.button.transform;
		button.GetComponent<IPointerEnterHandler>().OnPointerEnter(new PointerEventData());
		// Fifty frames let the scale settle at 1.1 to three places.
		Engine.Run(1);
		Assert.Equal(1.1f, button.localScale.x, 3);
		level.button.onClick.Invoke();
		Engine.Step();
		// One frame after the click, the scale already sits below its settled 1.1.
		Assert.True(button.localScale.x < 1.0995f);
		button.GetComponent<IPointerExitHandler>().OnPointerExit(new PointerEventData());
		Engine.Run(1);
		Assert.Equal(1, button.localScale.x, 3);
	}
}
