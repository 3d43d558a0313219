/*
 * Shows or hides two hover objects beside a slider, based on the slider's value and on whether the
 * UI camera has this object selected. Both hovers are hidden whenever the object is not selected.
 */
using UnityEngine;


// VolumeHoverController
public class VolumeHoverController : MonoBehaviour
{
	// Hover types
	public GameObject leftHover, rightHover;
	
	// Components
	private UISlider _slider;
	
	#region MonoBehaviour
	
	
	private void Start()
	{
		_slider = GetComponent<UISlider>();
		// Start runs after OnEnable, so the first hover update happens here, once the slider has
		// been found.
		UpdateHover(_slider.value);
	}
	
	
	private void OnEnable()
	{
		
		SparkleSettingsManager.UpdateCurrentSettings();
		
		// On the first enable _slider is still null, because OnEnable runs before Start.
		if (_slider)
			UpdateHover(_slider.value);
	}
	
	
	private void Update()
	{
		// When this object is selected and both hovers are hidden, they are rebuilt from the
		// slider's value.
		if (UICamera.selectedObject == gameObject)
			if (!leftHover.activeInHierarchy && !rightHover.activeInHierarchy)
				UpdateHover(_slider.value);

		
		if (UICamera.selectedObject != gameObject)
			if (leftHover.activeInHierarchy || rightHover.activeInHierarchy)
			{
				leftHover.SetActive(false);
				rightHover.SetActive(false);
			}
	}
	
	#endregion
	
	
		
	public void ClickUpdateValuePlus()
	{	
		// The slider's value is not changed. For example, 0.5 becomes 5.5 and shows both hovers; a
		// value of exactly 1 stays 1.
		UpdateHover(_slider.value == 1 ? 1 : _slider.value + 5);
	}
	
	
	/// <summary>
	/// Value 0 hides the left hover and shows the right one; value 1 shows the left and hides the
	/// right; any other value shows both.
	/// </summary>
	public void UpdateHover(float value)
	{		
		// At left button
		if (value == 0)
		{
			if (leftHover.activeInHierarchy)
				leftHover.SetActive(false);
		
			if (!leftHover.activeInHierarchy)
				rightHover.SetActive(true);
		}
		
		else if (value == 1)
		{
			if (!leftHover.activeInHierarchy)
				leftHover.SetActive(true);
		
			if (rightHover.activeInHierarchy)
				rightHover.SetActive(false);
		}

		// Between
		else
		{
			if (!leftHover.activeInHierarchy)
				leftHover.SetActive(true);
			
			if (!rightHover.activeInHierarchy)
				rightHover.SetActive(true);
		}
	}
}
