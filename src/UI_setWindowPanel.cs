/*
 * Switches UI windows on the configured trigger: each panel in panelsToHide fades out and the
 * optional target panel fades in at speed, with a scale flag choosing the fade variant for each
 * panel. It registers with MobileLabelManager on Start. In tablet mode, only press-down fires, and
 * only for an OnPress trigger.
 */
using UnityEngine;
using System.Collections.Generic;
public class UI_setWindowPanel : MonoBehaviour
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
    public List<UIPanel> panelsToHide = new List<UIPanel>();
    public List<bool> panelsUseScale = new List<bool>();
    public UIPanel panel;
    public bool useScale;
    public Trigger trigger;
    public float speed = 3f;

    bool mStarted;

    void Start() 
    { 
        MobileLabelManager.instance.AddPanel(this);
        mStarted = true;
        // When no flags are given, adds one false per hidden panel so that Send can index
        // panelsUseScale. A partly filled list is left as it is.
        if (panelsUseScale.Count == 0) { foreach (UIPanel a in panelsToHide) { panelsUseScale.Add(false); } }
    }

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

			if (!SparkleMobileInput.tabletModeEnable)
			{
	            if (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease)
	                Send();
			}
			else
			{
				// Releases are ignored in tablet mode, so an OnRelease trigger never fires there.
				if (!isPressed) return;
				if (trigger == Trigger.OnPress)
					Send();
			}
        }
    }

    void OnSelect(bool isSelected)
    {
        if (enabled)
        {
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
        for (int i = 0; i < panelsToHide.Count; i++)
        {
            UIPanel a = panelsToHide[i];
            // IndexOf returns the first match, so a panel listed twice uses the flag of its first
            // entry.
            if (!panelsUseScale[panelsToHide.IndexOf(a)]) { StartCoroutine(SparkleGame.Utilities.fadeOutWindow(a, speed)); }
            else { StartCoroutine(SparkleGame.Utilities.fadeOutWindow(a, speed, true)); }
        }

        if (panel)
        {
            if (!useScale) { StartCoroutine(SparkleGame.Utilities.fadeInWindow(panel, speed)); }
            else { StartCoroutine(SparkleGame.Utilities.fadeInWindow(panel, speed, true)); }
        }
    }
}
