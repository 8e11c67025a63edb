/*
 * On any pointer click, resolves the Gui from the DI container and asks it to go back.
 */
using UnityEngine;
using DraviBex.UI;
using UnityDI;
using UnityEngine.EventSystems;

namespace PlanetCommander
{
	public class UiBackButton : MonoBehaviour, IPointerClickHandler
	{
		public void OnPointerClick(PointerEventData eventData)
		{
			var gui = ContainerHolder.Container.Resolve<Gui>();
			gui.GoBack();
		}
	}
}
