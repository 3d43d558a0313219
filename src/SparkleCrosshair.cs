/*
 * Spins a crosshair and swaps it with the system cursor. While the left button is held or the
 * player auto-swims, with no UI hovered, the crosshair grows to baseScale and the cursor hides;
 * otherwise the crosshair shrinks to nothing and the cursor shows.
 */
using UnityEngine;

public class sparkleCrosshair : MonoBehaviour
{
    bool shouldCursorBeAllowedToHide;
    Vector3 baseScale = new Vector3(0.15f,0.15f,0.15f);
    Vector3 hiddenScale = new Vector3(0.1f,0.1f,0.1f);
    bool hide = true;
    float autoHideMouseCounter = 5;

    private void Update()
    {
        autoHideMouseCounter = SparkleSettingsManager.instance.autoHideMouseCounter;
        // A counter of zero or less skips every scale and cursor change, leaving the last state in
        // place.
        if(autoHideMouseCounter > 0)
        {
            if(hide || SparkleGameManager.instance.isPlayerPaused)
            {
                shouldCursorBeAllowedToHide = true;
                Cursor.visible = true;
                transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, Time.deltaTime*10);
            }
            else
            {
                shouldCursorBeAllowedToHide = false;
                Cursor.visible = false;
                transform.localScale = Vector3.Lerp(transform.localScale, baseScale, Time.deltaTime*10);
            }
        }

        // Parsed as (button held and no hover) or (auto-swim and no hover); the result sets hide,
        // which the block above reads on the next frame.
        if(Input.GetMouseButton(0) && !UICamera.hoveredObject || (SparkleController.currentPlayer.autoSwim && !UICamera.hoveredObject) )
        {
            transform.Rotate(0,3,0);
            hide = false;
        }
        else
        {
            transform.Rotate(0,0.5f,0);
            hide = true;
        }

        SparkleSettingsManager.instance.isCursorHidden = shouldCursorBeAllowedToHide;
    }
}
