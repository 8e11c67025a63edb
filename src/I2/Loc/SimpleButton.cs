using UnityEngine;

namespace I2.Loc
{
	/// <summary>
	/// Usage: Attach this script to any object with a collider.
	/// </summary>
	public class SimpleButton : MonoBehaviour
	{
		/// <summary>
		/// Needs a collider on this object. If nothing receives OnClick, no error is raised.
		/// </summary>
		public void OnMouseUp()
		{
			// When the button is clicked, send a message called OnClick.
			gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}
