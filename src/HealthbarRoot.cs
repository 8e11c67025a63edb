using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class HealthbarRoot : MonoBehaviour
{
	private readonly List<HealthBar> _healthBars = new List<HealthBar>();

	/// <summary>
	/// Each bar's sibling index follows its place from the farthest to the nearest, and later
	/// siblings draw on top, so nearer bars cover farther ones.
	/// </summary>
	void Update()
	{
		var sorted = _healthBars.OrderByDescending(x => x.DistanceToCamera).ToList();
		for (int i = 0; i < _healthBars.Count; i++)
		{
			int siblindIdx = sorted[i].HealthbarInstance.GetSiblingIndex();
			if (siblindIdx != i)
			{
				sorted[i].HealthbarInstance.SetSiblingIndex(i);
			}
		}
	}

	public void AddHealthBar(HealthBar bar)
	{
		_healthBars.Add(bar);
		// worldPositionStays false keeps the prefab's local layout under the root.
		bar.HealthbarInstance.SetParent(transform, worldPositionStays: false);
	}

	public void RemoveHealthBar(HealthBar bar)
	{
		if (bar == null)
		{
			return;
		}
		if (_healthBars != null)
		{
			_healthBars.Remove(bar);
		}
		Destroy(bar.HealthbarInstance.gameObject);
	}
}
