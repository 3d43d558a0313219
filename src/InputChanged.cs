/// <summary>
/// Handler signature that receives the previous and the new input module mode.
/// </summary>
public delegate void OnInputChangedEventHandler(InputModuleMode previous, InputModuleMode current);
