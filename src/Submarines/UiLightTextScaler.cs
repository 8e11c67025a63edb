/*
 * Widens a rect to fit the preferred width of the Text on its parent, once at Start; the height is
 * left as it is.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	partial class UiLightTextScaler : MonoBehaviour
	{
		[SerializeField]
		private RectTransform _targetTransform;
		[SerializeField]
		private RectTransform _parent;

		void Start()
		{
			SetImageScale();
		}
		void SetImageScale()
		{
			if (_targetTransform == null)
			{
				return;
			}
			if(_parent == null)
			{
				// Without an assigned parent, the target's own parent is used, and it must carry a
				// Text component.
				_parent = _targetTransform.parent as RectTransform; 
			}
			// The text width comes from the parent.
			var targetSize = _targetTransform.rect.size;
			var objectSize = new Vector2(_parent.GetComponent<Text>().preferredWidth, 0);
			// A preferred width of 200 over a rect 100 wide gives 2, so the width doubles.
			var scaleDelta = Mathf.Max(objectSize.x / targetSize.x);
			var newSizeDelta = new Vector2(_targetTransform.rect.width * scaleDelta,_targetTransform.rect.height);
			_targetTransform.sizeDelta = newSizeDelta;
		}
	}
}
