/*
 * Puts a ship mesh on the particle renderer and copies three textures from the given material into
 * the renderer's own material. After eight real-time seconds it tweens a dissolve value from 0 to
 * 1 over 2.5 seconds, and Update writes that value into the shader's _SliceAmount every frame.
 */
using DG.Tweening;
using DG.Tweening.Core;
using I2.Loc;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PlanetCommander
{
	[RequireComponent(typeof(ParticleSystemRenderer))]
	public partial class ParticleShipMeshAndMaterialSetter : MonoBehaviour
	{
		private ParticleSystemRenderer _particleSystemRenderer;
		private Material _material;
		private float _dissloveValue;

		void Awake()
		{
			_particleSystemRenderer = GetComponent<ParticleSystemRenderer>();
		}

		public void SetMaterialAndMesh(Mesh shipMesh,Material material) 
		{
			_particleSystemRenderer.mesh = shipMesh;
			_material = _particleSystemRenderer.material;

			_material.SetTexture("_MainTex", material.GetTexture("_MainTex"));
			_material.SetTexture("_BumpMap", material.GetTexture("_BumpMap"));
			_material.SetTexture("_MetallicGlossMap", material.GetTexture("_MetallicGlossMap"));


			_dissloveValue = 0;
			// Cancels an earlier pending dissolve wait, so a repeated call starts the eight-second
			// delay again from zero.
			StopAllCoroutines();
			StartCoroutine(Disslove());
		}

		IEnumerator Disslove() 
		{
			yield return new WaitForSecondsRealtime(8);
			DOTween.To(() => _dissloveValue, x => _dissloveValue = x, 1f, 2.5f);
		}

		private void Update()
		{
			if (_material)
			{
				_material.SetFloat("_SliceAmount", _dissloveValue);
			}
		}
	}
}
