/*
 * Drives an on-screen joystick from the first touch. When a touch begins, the joystick base moves
 * to the point hit by a ray from renderingCamera, and the drag offset from that start becomes
 * inputValue, clamped per axis to -1..1. Each frame it reads SparkleMobileInput.fingerMove and the
 * game manager's pause and menu flags, and it fades the sprite between visibleColor and
 * hiddenColor. Start caches the sprite, so it must run before disableJoy.
 */
using SparkleGame;
using UnityEngine;

public class NGUIvirtualJoystick : MonoBehaviour {
    public static NGUIvirtualJoystick instance;
    public UISprite joystickKnob;
    private Vector2 startPosition;
    private Vector2 currentPosition;
    public Vector2 inputValue = Vector2.zero;
    private Vector2 knobStartPosition = Vector2.zero;
    private Vector2 knobCurrentPosition = Vector2.zero;
    public Camera renderingCamera;
    public bool mainJoystick = true;
    public Color visibleColor = new Color(1, 1, 1, 1);
    public Color hiddenColor = new Color(1, 1, 1, 0);

    /// <summary>
    /// Kept apart from Behaviour.enabled, so disableJoy does not stop Update.
    /// </summary>
    private bool joystickEnabled = true;
    // Use this for initialization
    void Start() {
        if (mainJoystick) {
            // Only the main joystick claims the static instance, so a secondary joystick can exist
            // without replacing it.
            instance = this;
        }
        _sprite = this.gameObject.GetComponent<UISprite>();
        knobStartPosition = new Vector2(joystickKnob.transform.localPosition.x,
            joystickKnob.transform.localPosition.y);
    }

    public void enableJoy() {
        joystickEnabled = true;
    }

    public void disableJoy() {
        joystickEnabled = false;
        // Hides the sprite at once, while Update only eases the colour.
        _sprite.color = hiddenColor;
    }

    UISprite _sprite;
    // Update is called once per frame
    void Update() {

        // SparkleMobileInput sets fingerMove only while exactly one touch is down, so touches[0]
        // is that touch. Hovering an NGUI object also blocks input.
        if (SparkleMobileInput.instance.fingerMove && joystickEnabled && !UICamera.hoveredObject && !SparkleGameManager.instance.isGamePaused && !SparkleGameManager.instance.isInMenus) {
            Touch[] touches = Input.touches;

            Touch firstTouch = touches[0];

            if (touches[0].phase == TouchPhase.Began) {
                startPosition = new Vector3(firstTouch.position.x, firstTouch.position.y, 0);
                Vector3 offsetPosition = Vector3.zero;
                Ray r = renderingCamera.ScreenPointToRay(startPosition);
                RaycastHit hit = new RaycastHit();
                // On a hit, the base takes the hit point's x and y with z set to zero. On a miss,
                // offsetPosition stays zero.
                if (Physics.Raycast(r, out hit)) {
                    offsetPosition = new Vector3(hit.point.x, hit.point.y, 0);
                }
                transform.position = offsetPosition;
            }

            currentPosition = new Vector3(firstTouch.position.x, firstTouch.position.y, 0);

            // The value is start minus current, so dragging right gives a negative x. Scaling by
            // 0.01 means 100 pixels is full deflection: a 40 px drag to the left gives x = 0.4,
            // and 250 px clamps to 1.
            inputValue = new Vector2(startPosition.x - currentPosition.x, startPosition.y - currentPosition.y);
            inputValue.x *= .01f;
            inputValue.y *= .01f;
            inputValue.x = Mathf.Clamp(inputValue.x, -1, 1);
            inputValue.y = Mathf.Clamp(inputValue.y, -1, 1);
            knobCurrentPosition = knobStartPosition + inputValue;
            // A lerp factor of deltaTime*5 eases the colour toward visible over several frames
            // instead of snapping.
            _sprite.color = Color.Lerp(_sprite.color, visibleColor, Time.deltaTime * 5f);
        } else {

            knobCurrentPosition = Vector2.zero;
            currentPosition = Vector2.zero;
            inputValue = Vector2.zero;
            _sprite.color = Color.Lerp(_sprite.color, hiddenColor, Time.deltaTime * 5f);
        }

        // Negation undoes the start-minus-current sign, so the knob follows the finger. For
        // example, input x of -0.4 adds 20 local units to the negated, 50-times start offset. With
        // no touch the knob returns to local zero.
        joystickKnob.transform.localPosition = new Vector3(-knobCurrentPosition.x * 50,
            -knobCurrentPosition.y * 50, 0);
    }
}
