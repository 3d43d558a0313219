using UnityEngine;

// 01_gameInit: the InputManager's inputs and the default presets the settings switch between.
public static partial class Scenes
{
	static partial void GameInitInput(InputManager input)
	{
		inputPreset pc = Preset("PC");
		pc._savedInputs.Add(KeyAxis("MovementX", KeyCode.D, KeyCode.A));
		pc._savedInputs.Add(KeyAxis("MovementY", KeyCode.W, KeyCode.S));
		pc._savedInputs.Add(Key("Skill2", KeyCode.Space));

		inputPreset pad = Preset("Controller");
		pad._savedInputs.Add(PadAxis("MovementX", axisType._ControllerLeftJoystickX));
		pad._savedInputs.Add(PadAxis("MovementY", axisType._ControllerLeftJoystickY));
		pad._savedInputs.Add(PadButton("Skill2", controllerKey.A));

		input._presets.Add(pc);
		input._presets.Add(pad);
		input._inputs.AddRange(pc._savedInputs);
	}

	static inputPreset Preset(string name)
	{
		inputPreset p = new inputPreset();
		p.presetName = name;
		return p;
	}

	static inputDefinition KeyAxis(string name, KeyCode plus, KeyCode minus)
	{
		inputDefinition i = new inputDefinition();
		i._inputName = name;
		i._inputType = inputType._Axis;
		i._axisType = axisType._Key;
		i.primaryKeyCode = plus;
		i.secondaryKeyCode = minus;
		i.deadZone = 0.05f;
		return i;
	}

	static inputDefinition Key(string name, KeyCode key)
	{
		inputDefinition i = new inputDefinition();
		i._inputName = name;
		i._inputType = inputType._Button;
		i._buttonType = buttonType._Keyboard;
		i._buttonFrequency = buttonFrequency._OnDown;
		i.primaryKeyCode = key;
		return i;
	}

	static inputDefinition PadAxis(string name, axisType axis)
	{
		inputDefinition i = new inputDefinition();
		i._inputName = name;
		i._inputType = inputType._Axis;
		i._axisType = axis;
		i.deadZone = 0.2f;
		return i;
	}

	static inputDefinition PadButton(string name, controllerKey key)
	{
		inputDefinition i = new inputDefinition();
		i._inputName = name;
		i._inputType = inputType._Button;
		i._buttonType = buttonType._Controller;
		i._buttonFrequency = buttonFrequency._OnDown;
		i._controllerKey = key;
		return i;
	}
}
