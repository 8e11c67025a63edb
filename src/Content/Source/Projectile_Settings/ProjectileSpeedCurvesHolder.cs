/*
 * Keeps a serialized table of animation curves keyed by string, edited in the inspector through
 * Odin's dictionary support, and looks curves up by id.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Content.Source.Projectile_Settings
{
	[CreateAssetMenu(fileName = "ProjectileSpeedCurvesHolder",  menuName = "LordaraCrew/Projectile Settings/Projectile speed curves holder")]
	public class ProjectileSpeedCurvesHolder : SerializedScriptableObject
	{
		[SerializeField]
		private Dictionary<string, AnimationCurve> _startSpeedCurves = new Dictionary<string, AnimationCurve>();

		public AnimationCurve GetSpeedCurveById(string id)
		{
			// An unknown id returns null instead of throwing, so callers have to handle a missing
			// curve.
			if (!_startSpeedCurves.TryGetValue(id, out var curve))
				return null;

			return curve;
		}
	}
}
