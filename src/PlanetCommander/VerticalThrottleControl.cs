/*
 * Tracks one touch that begins inside the detector rectangle. The first such touch claims the
 * control and fires OnStartDrag, and Pressed stays true until that same finger ends or is
 * canceled. Touches that start elsewhere, or while the control is claimed, are ignored. Reset and
 * OnDisable release the claim.
 */
using UnityEngine;
using UnityEngine.Events;



namespace PlanetCommander
{
	public partial class VerticalThrottleControl : MonoBehaviour
	{
		[SerializeField]
		private RectTransform _detector;

		public UnityEvent OnStartDrag = new UnityEvent();

		/// <summary>
		/// -1 means no finger owns the control; any other value is the fingerId of the claiming
		/// touch.
		/// </summary>
		private int _fingerId = -1;

		public RectTransform Detector => _detector;

		private void Update()
		{
			if (Input.touchCount > 0)
			{
				for (int i = 0; i < Input.touchCount; i++)
				{
					var touch = Input.GetTouch(i);
					switch (touch.phase)
					{
						case TouchPhase.Began:
							ProcessTouchBegan(touch.position, touch.fingerId);
							break;
						case TouchPhase.Moved:
						case TouchPhase.Stationary:
							ProcessDrag(touch.position, touch.fingerId);
							break;
						case TouchPhase.Ended:
						case TouchPhase.Canceled:
							ProcessTouchEnd(touch.fingerId);
							break;
					}
				}
			}
		}

		private void ProcessTouchBegan(Vector2 touchPos, int fingerId)
		{
			if (_fingerId != -1)
				return;

			if (RectTransformUtility.RectangleContainsScreenPoint(_detector, touchPos))
			{
				_fingerId = fingerId;
				OnStartDrag.Invoke();
			}
		}

		private void ProcessDrag(Vector2 touchPos, int fingerId)
		{
			
		}

		private void ProcessTouchEnd(int fingerId)
		{
			if (fingerId != _fingerId)
				return;

			_fingerId = -1;
		}

		public bool Pressed()
		{
			return _fingerId != -1;
		}

		void OnDisable()
		{
			Reset();
		}

		public void Reset()
		{
			if (_fingerId == -1)
				return;
			ProcessTouchEnd(_fingerId);
		}
	}
}
