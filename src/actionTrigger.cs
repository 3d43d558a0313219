/// <summary>
/// Events that can start an action: a call, trigger enter or exit, lifecycle events, and dialogue
/// start or end.
/// </summary>
public enum actionTrigger
{
    OnCall,
    OnTriggerEnter,
    OnTriggerExit,
    OnEnable,
    OnStart,
    OnDisable,
    OnDestroy,
    OnDialogueEnd,
    OnDialogueStart
}
