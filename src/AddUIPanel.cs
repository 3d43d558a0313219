/*
 * Registers the UIPanel on this object with the game manager's panel tracking at Start, can fade
 * it out once on the first Update, and unregisters it when destroyed.
 */
using SparkleGame;
using UnityEngine;

public class AddUIPanel : MonoBehaviour {
    public bool hideOnStart;
    private bool started;
    public bool useScale;

    private UIPanel _panel;
    void Start() {
        _panel = GetComponent<UIPanel>();
        SparkleGameManager.instance.addPanel(this.gameObject.GetComponent<UIPanel>(),useScale);
    }

    void Update() {
        // The fade runs once, from the first Update rather than Start, and started keeps it from
        // repeating. useScale chooses the fadeOutWindow call that passes true.
        if (!started) {
            if (hideOnStart) {
                if (!useScale) {
                    StartCoroutine(Utilities.fadeOutWindow(_panel,3f));
                }else{
                    StartCoroutine(Utilities.fadeOutWindow(_panel, 3f,true));
                }
            }
            started = true;
        }
    }

    void OnDestroy() {
        // Both checks use Unity's object truth test, so removal is skipped when either the manager
        // or the panel has already been destroyed.
        if (SparkleGameManager.instance && _panel) {
            SparkleGameManager.instance.removePanel(_panel);
        }
    }
}
