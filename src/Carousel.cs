/*
 * A recycling vertical list that keeps only enough pooled items to fill the viewport plus two rows
 * and rebinds them to data indices as the user scrolls. Init builds the pool and binds each item
 * through the callback; OnScroll moves an item that has left the viewport from one end of the pool
 * to the other, shifts the content one row to compensate, and rebinds it. positionIndex holds the
 * data index bound to the last pooled item, so the first item is always bound to positionIndex -
 * (minYElements - 1). Init must run before Refresh and SetElementsCount, which rebind or rebuild
 * the pool after the data changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// RUN-TIME
// Don't forget to call Init() on any Carousel

public partial class Carousel : MonoBehaviour
{
	private CarouselScrollRect scrollRect;
	private GridLayoutGroup grid;
	/// <summary>
	/// Binds a pooled item to a data index; it is invoked again each time an item is recycled, so
	/// it must fully overwrite the item's previous contents.
	/// </summary>
	private Action<GameObject, int> _callback;
	private GameObject _prefab;
	private List<GameObject> listItems = new List<GameObject>();
	/// <summary>
	/// Pool capacity: rows that fit in the viewport, rounded, plus two spare rows to cover
	/// recycling. For example, a 600-unit viewport with 90-unit cells and 10-unit spacing gives 6 +
	/// 2 = 8.
	/// </summary>
	private int numElements;
	private int minYElements;
	/// <summary>
	/// Data index bound to the last item in listItems.
	/// </summary>
	private int positionIndex;
	private bool initialized;
	private Vector2 lastPosition;

	public bool Initialized { get { return initialized; } }

	public void Init(int elementsCount, GameObject prefab, Action<GameObject, int> callback)
	{
		scrollRect = GetComponent<CarouselScrollRect>();
		// Each Init call registers another listener on the scroll event.
		scrollRect.onValueChanged.AddListener((a) => {
			this.OnScroll();
		});
		grid = scrollRect.content.GetComponent<GridLayoutGroup>();

		_callback = callback;
		_prefab = prefab;

		numElements = elementsCount;
		minYElements = Mathf.RoundToInt(this.scrollRect.viewport.rect.height / (this.grid.cellSize.y + this.grid.spacing.y)) + 2;

		// With fewer elements than the capacity, only one item per element is created and OnScroll
		// never recycles.
		for (int i = 0; i < Mathf.Min(numElements, minYElements); i++)
		{
			var item = Instantiate(prefab);
			item.SetActive(true);
			item.transform.SetParent(this.scrollRect.content, false);

			this.listItems.Add(item);
			_callback(item, i);
			this.positionIndex = i;
		}

		this.initialized = true;
		
		// handles the scroll bar size and position
		float deltaHeight = (this.grid.cellSize.y + this.grid.spacing.y);
		float totalContentHeight = numElements * deltaHeight;

  		// Thumb size is the visible fraction of the content, for example 600 / (50 * 100) = 0.12;
  		// a value of 1 puts it at the top.
  		scrollRect.verticalScrollbar.size = this.scrollRect.viewport.rect.height / totalContentHeight;
  		scrollRect.verticalScrollbar.value = 1.0f;
	}

	/// <summary>
	/// Rebinds the existing items in place after the data changes, without creating or destroying
	/// any.
	/// </summary>
	public void Refresh()
	{
		// A short pool holds every element, so item i is rebound to index i and the content
		// returns to the top.
		if (this.listItems.Count < this.minYElements)
		{
			for (int i = 0; i < this.listItems.Count; i++) {
				_callback(this.listItems[i], i);
				this.positionIndex = i;
			}
			this.scrollRect.content.anchoredPosition = new Vector2(0.0f, 0.0f);
		}
		else
        {
			if (this.positionIndex > this.numElements - 1) this.positionIndex = numElements - 1; // Edge Case: last element + refesh nuke
			// Rebinds the window ending at positionIndex; with capacity 8 and positionIndex
			// clamped to 19, items get indices 12 through 19.
			for (int i = 0; i < this.listItems.Count; i++)
				_callback(this.listItems[i], this.positionIndex - (this.minYElements - 1) + i);
        }
	}

	public void SetElementsCount(int elementsCount)
	{
		if (!this.initialized)
		{
			Debug.LogError("Carousel is not initialized, call Init() first.");
		}

		this.numElements = elementsCount;

		// The pool is rebuilt when a short pool's count changes or the count drops below
		// minYElements. Otherwise the existing items keep their bindings until Refresh.
		if ((this.listItems.Count < this.minYElements && this.numElements != this.listItems.Count) ||
			(this.listItems.Count == this.minYElements && this.numElements < this.minYElements))
		{
			for (int i = 0; i < this.listItems.Count; i++)
			{
				Destroy(this.listItems[i].gameObject);
			}
			this.listItems.Clear();

			for (int i = 0; i < Mathf.Min(this.numElements, this.minYElements); i++)
			{
				var item = Instantiate(this._prefab);
				item.SetActive(true);
				item.transform.SetParent(this.scrollRect.content, false);

				this.listItems.Add(item);
				_callback(item, i);
				this.positionIndex = i;
			}
		}
	}

	private void OnScroll()
	{
		// With every element already pooled, there is nothing to recycle.
		if (!this.initialized || this.numElements <= this.minYElements)
			return;

		// ScrollRect's normalized y falls toward 0 when moving to the bottom, so a positive offset
		// means scrolling down.
		Vector2 offset = (this.lastPosition - this.scrollRect.normalizedPosition);
		float deltaHeight = (this.grid.cellSize.y + this.grid.spacing.y);

		// handles the scroll bar size and position
	    float totalContentHeight = this.numElements * deltaHeight;

		if (offset.y > 0.0f) // scrolling down
		{
			// Stops recycling once the last item already shows the final element.
			if (this.positionIndex < this.numElements - 1)
			{
				// if the content is off-screen, recycle
				var bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(this.scrollRect.viewport, this.listItems[0].transform);
				var item = this.listItems[0];

				// The first item is recycled only after its top lies more than one row above the
				// viewport's origin, in viewport space.
				if (bounds.max.y > deltaHeight)
				{
					this.listItems.Remove(item);
					this.listItems.Add(item);
					item.transform.SetAsLastSibling();
					// Moving the item to the end makes the grid shift every other item up one row;
					// lowering the content by one row keeps the visible items in place.
					this.scrollRect.content.anchoredPosition -= new Vector2(0, deltaHeight);

					this.positionIndex += 1;
					_callback(item, this.positionIndex);
				}
				
			}
		}

		if (offset.y < 0.0f) // scrolling up
		{
			// The first item's index is positionIndex - (minYElements - 1), so there must be an
			// earlier index to bind. With capacity 8, positionIndex 8 puts the first item at index
			// 1; after the decrement the moved item gets index 0.
			if (this.positionIndex >= this.minYElements)
			{
				var bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(this.scrollRect.viewport, this.listItems[this.listItems.Count-1].transform);
				var item = this.listItems[listItems.Count - 1];

				// The last item is recycled only after its bottom is more than one row below the
				// viewport's bottom edge, in viewport space.
				if (bounds.min.y < -this.scrollRect.viewport.rect.height - deltaHeight)
				{
					this.listItems.Remove(item);
					this.listItems.Insert(0, item);
					item.transform.SetAsFirstSibling();
					this.scrollRect.content.anchoredPosition += new Vector2(0, deltaHeight);
					
					this.positionIndex -= 1;
					_callback(item, this.positionIndex - (this.minYElements - 1));
				}
			}
        }

 	    // Repositions bar
        Bounds viewBounds = new Bounds(this.scrollRect.viewRect.rect.center, this.scrollRect.viewRect.rect.size);
        float topDelta = (this.scrollRect.content.anchoredPosition.y - scrollRect.content.rect.height);
        // Height of the rows from the last bound index to the end of the data, used to place the
        // scrollbar thumb.
        float aboveBottom = (this.numElements - this.positionIndex) * deltaHeight;
 
        float sizeOfRenderedItems = deltaHeight  * this.numElements;
        this.scrollRect.verticalScrollbar.size = this.scrollRect.viewport.rect.height / totalContentHeight;
        this.scrollRect.verticalScrollbar.value = -(viewBounds.min.y - (topDelta - aboveBottom)) / (viewBounds.size.y - sizeOfRenderedItems);

		// update last position
		this.lastPosition = this.scrollRect.normalizedPosition;
	}
}
