/*
 * Button that, on its chosen Trigger event, fades out the mixer panel. When both the player and
 * the world are paused, it also fades in the lab panel. The hover, press, select, click and
 * double-click callbacks each check enabled and the trigger kind before calling Send.
 */
using UnityEngine;

public class UI_mixerBackButton : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}
    public UIPanel mixerPanel;
    public UIPanel labPanel;
    public Trigger trigger;

    bool mStarted;

    void Start() { mStarted = true; }

    /// <summary>
    /// Skipped before Start, so the first enable doesn't fire. Later re-enables replay the current
    /// highlight state, which can fire an OnMouseOver or OnMouseOut trigger.
    /// </summary>
    void OnEnable() { if (mStarted) OnHover(UICamera.IsHighlighted(gameObject)); }

    void OnHover(bool isOver)
    {
        if (enabled)
        {
            if (isOver && trigger == Trigger.OnMouseOver || !isOver && trigger == Trigger.OnMouseOut)
                Send();
        }
    }

    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            if (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease)
                Send();
        }
    }

    void OnSelect(bool isSelected)
    {
        if (enabled)
        {
            // Deselection always counts as hover-out. Selection counts as hover-in only under the
            // controller scheme.
            if (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller)
            {
                OnHover(isSelected);
            }
        }
    }

    void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }

	void OnDoubleClick () { if (enabled && trigger == Trigger.OnDoubleClick) Send(); }

    void Send()
    {
        if (SparkleGameManager.instance.isPlayerPaused && SparkleGameManager.instance.isWorldPaused)
        {
            StartCoroutine(SparkleGame.Utilities.fadeInWindow(labPanel, 3f, true));
            StartCoroutine(SparkleGame.Utilities.fadeOutWindow(mixerPanel, 3f, true));
        }
        else
        {
            StartCoroutine(SparkleGame.Utilities.fadeOutWindow(mixerPanel, 3f, true));
        }
    }
}
