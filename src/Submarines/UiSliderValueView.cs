/*
 * Shows the slider value as a rounded percentage, so 0.456 becomes "46". Does nothing if either
 * reference is missing.
 */
using UnityEngine;

namespace Submarines
{
	public partial class UiSliderValueView:MonoBehaviour
	{
		[SerializeField]
		private TMPro.TextMeshProUGUI _valueText;
		[SerializeField]
		private UnityEngine.UI.Slider _slider;

		public void SetValueText()
		{
			if ( _valueText == null || _slider == null)
			{
				return;
			}
			_valueText.text = Mathf.RoundToInt(_slider.value * 100).ToString();

		}
	}
}
