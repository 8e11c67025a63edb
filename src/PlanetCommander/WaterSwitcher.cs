/*
 * Activates the first object in targets at Start; the other entries are left untouched.
 */
using UnityEngine;

namespace PlanetCommander
{
	public partial class WaterSwitcher : MonoBehaviour
	{
		[SerializeField]
		private GameObject[] targets;

		private void Start()
		{
			targets[0].SetActive(true);
		}
	}
}
