/*
 * Stores one ship's hangar camera and slot pose and puts it back later. SaveData copies the
 * camera's position, rotation and field of view and the slot's position and rotation into
 * serialized fields. CopyData writes those stored values back. ApplyData instead reads live values
 * from the camera and slot transform held in _presetCamera and _slotPreset, which Setup or the
 * serialized data must supply.
 */
using System;
using UnityEngine;

namespace Submarines
{
	[Serializable]
	public class HangarCameraPreset
	{
		[SerializeField]
		private string _shipName;

		[SerializeField]
		private Vector3 _cameraPosition;

		[SerializeField]
		private Quaternion _cameraRotation;

		[SerializeField]
		private float _fov;

		[SerializeField]
		private Vector3 _slotPosition;

		[SerializeField]
		private Quaternion _slotRotation;

		[SerializeField]
		private Transform _slotPreset;

		[SerializeField]
		private Camera _presetCamera;

		public string ShipName
		{
			get
			{
				return _shipName;
			}
		}

		public void SaveData(string shipName, Camera camera, Transform slot)
		{
			_shipName = shipName;
			_cameraPosition = camera.transform.position;
			_cameraRotation = camera.transform.rotation;
			_fov = camera.fieldOfView;
			_slotPosition = slot.position;
			_slotRotation = slot.rotation;
		}

		public void CopyData(Camera camera, Transform slot)
		{
			camera.transform.position = _cameraPosition;
			camera.transform.rotation = _cameraRotation;
			camera.fieldOfView = _fov;
			slot.position = _slotPosition;
			slot.rotation = _slotRotation;
			// Child cameras get the same field of view, so layered cameras under this one render
			// with matching projection.
			foreach (Camera childCamera in camera.gameObject.GetComponentsInChildren<Camera>())
			{
				childCamera.fieldOfView = _fov;
			}
		}

		/// <summary>
		/// Uses none of the values captured by SaveData; only the preset camera's field of view and
		/// the preset slot transform are copied.
		/// </summary>
		public void ApplyData(Camera camera, Transform slot)
		{
			camera.fieldOfView = _presetCamera.fieldOfView;
			slot.position = _slotPreset.position;
			slot.rotation = _slotPreset.rotation;
		}

		public void Setup(Camera camera, Transform slotPreset)
		{
			_slotPreset = slotPreset;
			_presetCamera = camera;
		}
	}
}
