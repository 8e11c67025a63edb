/*
 * Resizes a GridLayoutGroup's cells so that a fixed number of columns or rows fills the parent
 * RectTransform. Start falls back to the component on this object and to the parent transform,
 * then calls SetSize, which can be called again after the layout changes. With _saveProprtion the
 * current width-to-height ratio is kept; otherwise only the constrained axis changes. A flexible
 * constraint leaves the cells as they are.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PlanetCommander
{
	public partial class UIGridScaler : MonoBehaviour
	{
		[SerializeField]
		private GridLayoutGroup _grid;
		[SerializeField]
		private RectTransform _parent;
		[SerializeField]
		private bool _saveProprtion;


		void Start()
		{
			if (_grid == null)
			{
				_grid = GetComponent<GridLayoutGroup>();
			}

			if (_grid == null)
				return;

			if (_parent == null)
			{
				_parent = transform.parent as RectTransform;
			}

			SetSize();
		}

		public void SetSize()
		{
			if (_saveProprtion)
			{
				// The ratio is read before cellSize is overwritten: a 200x100 cell gives aspect 2,
				// so a new width of 146.67 yields a height of 73.33.
				float aspect = _grid.cellSize.x / _grid.cellSize.y;
				_grid.cellSize = GetNewCellSize(aspect);
			}
			else
			{
				_grid.cellSize = GetNewCellSize();
			}
		}

		private Vector2 GetNewCellSize(float aspect)
		{
			Vector2 size = Vector2.zero;

			if (_grid.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
			{
				// For example, width 500, 3 columns, spacing 10 and padding 20 on each side give
				// (500 - 2*10 - 20 - 20) / 3 = 146.67.
				size.x = (_parent.rect.width - (_grid.constraintCount - 1) * _grid.spacing.x - _grid.padding.left - _grid.padding.right) / _grid.constraintCount;
				size.y = size.x / aspect;
			}
			else if (_grid.constraint == GridLayoutGroup.Constraint.FixedRowCount)
			{
				size.y = (_parent.rect.height - (_grid.constraintCount - 1) * _grid.spacing.y - _grid.padding.top - _grid.padding.bottom) / _grid.constraintCount;
				size.x = size.y * aspect;
			}
			else
			{
				size.y = _grid.cellSize.y;
				size.x = _grid.cellSize.x;
			}

			return size;
		}


		private Vector2 GetNewCellSize()
		{
			Vector2 size = Vector2.zero;

			if (_grid.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
			{
				size.x = (_parent.rect.width - (_grid.constraintCount - 1) * _grid.spacing.x - _grid.padding.left - _grid.padding.right) / _grid.constraintCount;
				size.y = _grid.cellSize.y;
			}
			else if (_grid.constraint == GridLayoutGroup.Constraint.FixedRowCount)
			{
				size.y = (_parent.rect.height - (_grid.constraintCount - 1) * _grid.spacing.y - _grid.padding.top - _grid.padding.bottom) / _grid.constraintCount;
				size.x = _grid.cellSize.x;
			}
			else
			{
				size.y = _grid.cellSize.y;
				size.x = _grid.cellSize.x;
			}

			return size;
		}
	}
}
