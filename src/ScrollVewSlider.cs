/*
 * While this object is the selected UI object, scrolls the quest log with the vertical axis of the
 * first Rewired player and shows the up and down arrows. The arrows hide once it is no longer
 * selected. On enable, the arrows show if the quest manager allows scrolling. Otherwise they hide
 * and selection moves to the quest log button. ForceActivateScroll shows the arrows through the
 * last instance to wake.
 */
using UnityEngine;
using Rewired;
using SparkleGame;

public class ScrollVewSlider : MonoBehaviour
{
    public GameObject upArrow;
    public GameObject downArrow;
    public UIScrollView _scroll;
    private static ScrollVewSlider _instance;


    private Rewired.Player rewplayer;

    private GameObject _buttonQuestLog;
    void Awake()
    {
        rewplayer = ReInput.players.GetPlayer(0);
        _instance = this;
    }

    void Update()
    {
        if (!_scroll)
        {
            return;
        }

        if (UICamera.selectedObject == this.gameObject)
        {
            
            // When scrolling is not allowed nothing changes, and the arrows keep their current
            // state.
            if (!SparkleQuestManager.CanScroll())
            {
                return;
            }
            if (!_hoverActive)
            {

                upArrow.SetActive(true);
                downArrow.SetActive(true);
                this._hoverActive = true;
            }
            // Axis values between -0.2 and 0.2 are ignored. Past that, the view scrolls by twice
            // the frame time, for example 0.032 at 60 frames per second, however far the stick is
            // pushed.
            var _vert = rewplayer.GetAxis("MovementY");
            
            if (_vert > 0.2f)
            {
                _scroll.Scroll(Time.deltaTime*2f);
            }

            if (_vert < -0.2f)
            {
                _scroll.Scroll(-Time.deltaTime*2f);
            }
        }
        else
        {
            if (_hoverActive)
            {

                upArrow.SetActive(false);
                downArrow.SetActive(false);
                this._hoverActive = false;
            }
        }
    }

    /// <summary>
    /// Tracks whether the arrows are shown, so Update switches them only on a change. It starts
    /// true.
    /// </summary>
    private bool _hoverActive =true;
    void OnEnable()
    {
        if (SparkleQuestManager.CanScroll())
        {
            downArrow.SetActive(true);
            upArrow.SetActive(true);
            _hoverActive = true;
        }
        else
        {
            downArrow.SetActive(false);
            upArrow.SetActive(false);
            _hoverActive = false;
            if (!_buttonQuestLog)
            {
                // The quest log button is looked up once and then cached.
                _buttonQuestLog = GameObject.Find("Button - QuestLog_n");
            }

            UICamera.selectedObject = _buttonQuestLog;
        }
    }

    

    public static void ForceActivateScroll()
    {
        _instance.upArrow.SetActive(true);
        _instance.downArrow.SetActive(true);
        _instance._hoverActive = true;
    }
}
