/*
 * Keeps a scene-wide singleton that holds lists of UI buttons, window panels and button messages,
 * and adds each item only once. register and unregister fill the list whose labels display
 * toggles. AddButtton and RemoveButton fill a separate list that UpdateButtons refreshes before it
 * collapses every registered label.
 */
using System.Collections.Generic;
using UnityEngine;

public class MobileLabelManager : MonoBehaviour {
    public static MobileLabelManager instance;
    private List<UI_setWindowPanel> setWindowPanel = new List<UI_setWindowPanel>();
    List<UI_IntParamButton> allButtons = new List<UI_IntParamButton>();
    List<UI_IntParamButton> buttons = new List<UI_IntParamButton>();
    List<UIButtonMessage> messages = new List<UIButtonMessage>();

    private void OnEnable() {
        // The most recently enabled instance takes the static slot.
        instance = this;
    }

    public void register(UI_IntParamButton b) {
        if (!buttons.Contains(b)) {
            buttons.Add(b);
        }
    }

    public void unregister(UI_IntParamButton b) {
        buttons.Remove(b);
    }

    public void display(UI_IntParamButton b) {
        // Expands the label of each registered button whose name matches b and collapses the rest.
        // A null b, as UpdateButtons passes, collapses them all. Matching is by name, so buttons
        // with the same name expand together.
        foreach (UI_IntParamButton wpb in buttons) {
            if (b && wpb.name == b.name) {
                wpb.collapseLabel = false;
            } else {
                wpb.collapseLabel = true;
            }
        }
    }

    public void AddButtton(UI_IntParamButton b) {
        if (!allButtons.Contains(b)) {
            allButtons.Add(b);
        }
    }

    public void RemoveButton(UI_IntParamButton b) {
        allButtons.Remove(b);
    }

    public void UpdateButtons() {
        foreach (UI_IntParamButton b in allButtons) {
            b.UpdateButton();
        }
        display(null);
    }

    public void AddPanel(UI_setWindowPanel p) {
        if (!setWindowPanel.Contains(p)) {
            setWindowPanel.Add(p);
        }
    }

    public void AddMessage(UIButtonMessage m) {
        if (!messages.Contains(m)) {
            messages.Add(m);
        }
    }
}
