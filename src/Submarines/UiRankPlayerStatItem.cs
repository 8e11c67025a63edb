/*
 * Sets the avatar sprite, falling back to the serialized default when the key is null or empty,
 * and passes the rank to the rank view.
 */
using DraviBex.ServerShared.ObscuredTypesNamespace;
using DraviBex.SharedLogic;
using DraviBex.UI;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UiRankPlayerStatItem : MonoBehaviour
	{
		[SerializeField]
		private Image _avatar;
		[SerializeField]
		private Sprite _defoultAvatar;
		[SerializeField]
		private UiRankView _rank;

		public void SetData(string avatar, int rank, bool isPlayer = true, bool isSimpleRank = false)
		{
			// Resolved from the container on every call instead of being injected.
			var spritesDatabase = ContainerHolder.Container.Resolve<SpritesDatabase>();
			if (_avatar != null)
			{
				if (string.IsNullOrEmpty(avatar))
				{
					_avatar.sprite = _defoultAvatar;
				}
				else
				{
					_avatar.sprite = spritesDatabase.GetSprite(avatar);
				}
			}

			// A rank of 0 skips the update, so the view keeps the rank it showed before.
			if (_rank != null && rank != 0)
			{
				_rank.SetRank(rank, isPlayer, isSimpleRank);
			}
		}
	}
}
