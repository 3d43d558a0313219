/*
 * Samples Input.touches every frame into three fixed position slots and derives gesture flags from
 * them. One touch sets fingerMove. Two touches compare their current spread with where they began
 * to flag pinchIn or pinchOut. No touches clears all flags. Other components, such as the
 * joystick, read these public fields through the static instance.
 */
using System.Collections.Generic;
using SparkleGame;
using UnityEngine;

public class SparkleMobileInput : MonoBehaviour {
    public static SparkleMobileInput instance = null;
    public static bool tabletModeEnable;
    public bool pinchIn;
    public bool pinchOut;
    public bool fingerMove;
    Touch[] touches;
   
    public List<Vector2> touchesPosition = new List<Vector2>();
    public List<Vector2> touchesStartPosition = new List<Vector2>();

    public Camera cam;
    public RaycastHit hit;
    public LayerMask layer;
    public Vector3 accelerationOffset = Vector3.zero;
    public Vector2 touchInputPosition = Vector2.zero;
    int maxTouch = 3;

    private void OnEnable() {
        instance = this;
        // Pre-sizing the lists to maxTouch lets Update assign by index without adding.
        for (int i = 0; i < maxTouch; i++) {
            touchesPosition.Add(Vector3.zero);
            touchesStartPosition.Add(Vector3.zero);
        }

        accelerationOffset = Input.acceleration;
    }

    void Update() {

        touches = Input.touches;
        for (int i = 0; i < touches.Length; i++) {
            // Touches past the third are ignored, because only three slots exist.
            if (i >= maxTouch) break;
            Touch t = touches[i];
            touchesPosition[i] = t.position;
            // touchInputPosition follows the last touch, in touch order, that is not over an NGUI
            // object, so with several touches the highest index wins.
            if (!UICamera.hoveredObject) {
                touchInputPosition = t.position;
            }
            if (t.phase == TouchPhase.Began) {
                touchesStartPosition[i] = t.position;
            }
        }

        if (touches.Length == 0) {
            fingerMove = false;
            pinchIn = false;
            pinchOut = false;
        } else if (touches.Length == 1) {
            fingerMove = true;
            pinchIn = false;
            pinchOut = false;
        } else if (touches.Length == 2) {
            fingerMove = false;
            float currentDistance = Vector3.Distance(touchesPosition[0], touchesPosition[1]);
            float previousDistance = Vector3.Distance(touchesStartPosition[0], touchesStartPosition[1]);
            // A pinch needs the finger spread to change by 100 pixels. Fingers that start 200
            // apart and are now 320 apart give pinchOut, and 90 apart gives pinchIn. Inside that
            // band both flags keep their previous values.
            if (currentDistance > previousDistance + 100) {
                pinchOut = true;
                pinchIn = false;
            } else if (currentDistance < previousDistance - 100) {
                pinchOut = false;
                pinchIn = true;
            }
        }
    }

    public void TryClickButton() {
    }
}
