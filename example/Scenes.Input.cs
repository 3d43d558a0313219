/*
 * Builds two input presets, PC for the keyboard and Controller for a pad, each binding MovementX,
 * MovementY and Skill2, and loads the PC preset's definitions as the InputManager's live inputs.
 * Each factory method fills one inputDefinition; KeyAxis reuses Axis and PadButton reuses Key,
 * then each overrides the fields that differ.
 */
using UnityEngine;

// 01_gameInit: the InputManager's inputs and the default presets the settings switch between.
public static partial class Scenes
{
	static partial void GameInitInput(InputManager input)
	{
		inputPreset pc = Preset("PC");
		pc._savedInputs.Add(KeyAxis("MovementX", KeyCode.D, KeyCode.A));
		pc._savedInputs.Add(KeyAxis("MovementY", KeyCode.W, KeyCode.S));
		pc._savedInputs.Add(Key("Skill2", KeyCode.Space, buttonFrequency._OnDown));

		inputPreset pad = Preset("Controller");
		pad._savedInputs.Add(Axis("MovementX", axisType._ControllerLeftJoystickX, 0.2f));
		pad._savedInputs.Add(Axis("MovementY", axisType._ControllerLeftJoystickY, 0.2f));
		pad._savedInputs.Add(PadButton("Skill2", controllerKey.A));

		input._presets.Add(pc);
		input._presets.Add(pad);
		// The live inputs start as the PC preset's definitions.
		input._inputs.AddRange(pc._savedInputs);
	}

	static inputPreset Preset(string name)
	{
		inputPreset p = new inputPreset();
		p.presetName = name;
		return p;
	}

	public static inputDefinition Key(string name, KeyCode key, buttonFrequency frequency)
	{
		inputDefinition i = new inputDefinition();
		i._inputName = name;
		i._inputType = inputType._Button;
		i._buttonType = buttonType._Keyboard;
		i._buttonFrequency = frequency;
		i.primaryKeyCode = key;
		return i;
	}

	public static inputDefinition Axis(string name, axisType type, float deadZone)
	{
		inputDefinition i = new inputDefinition();
		i._inputName = name;
		i._inputType = inputType._Axis;
		i._axisType = type;
		i.deadZone = deadZone;
		return i;
	}

	static inputDefinition KeyAxis(string name, KeyCode plus, KeyCode minus)
	{
		// A key-driven axis: the primary key is the plus side and the secondary key the minus
		// side, so MovementX has D for plus and A for minus. Its dead zone is 0.05, where the
		// stick axes use 0.2.
		inputDefinition i = Axis(name, axisType._Key, 0.05f);
		i.primaryKeyCode = plus;
		i.secondaryKeyCode = minus;
		return i;
	}

	public static inputDefinition PadButton(string name, controllerKey key)
	{
		// KeyCode.None leaves no keyboard key bound; the button type is then switched to the
		// controller.
		inputDefinition i = Key(name, KeyCode.None, buttonFrequency._OnDown);
		i._buttonType = buttonType._Controller;
		i._controllerKey = key;
		return i;
	}
}
