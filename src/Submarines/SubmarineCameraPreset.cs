/*
 * Serializable camera settings for one ship, named by ShipName, with inline defaults.
 */
using System;
using UnityEngine;

namespace Submarines
{
	[Serializable]
	public class SubmarineCameraPreset
	{
		public string ShipName;

		public float CameraDistance = 20f;

		public float LookOffset = 10f;

		public float YOffset = 5f;

		public float CamYPos = 5f;

		public Vector2 EllipseAxis = Vector2.one;
	}
}
