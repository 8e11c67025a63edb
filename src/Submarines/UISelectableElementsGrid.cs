/*
 * Fills a content transform with selectable elements, one per definition, and tracks which one is
 * current. SetupElements reuses existing child elements in order, creates extra ones from the
 * prefab and hides the leftovers. It also moves a selected element up to a chosen sibling
 * position. Each element reports clicks back to OnElementClicked. That method keeps the single
 * current element and calls the stored callback with the new id, a selected flag and the previous
 * id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Submarines
{

    [Serializable]
    public class UISelectableElementsGrid
    {
        [SerializeField]
        private Transform _contentTransform;
        [SerializeField]
        private GameObject _elementPrefab;

        private ISelectableElement _currentlySelectedElement;
        private Action<string, bool, string> _onDefSelected;

        /// <summary>
        /// siblingsShift is the sibling index that a selected element is moved to, so leading
        /// children such as headers can stay in front.
        /// </summary>
        public void SetupElements(UISelectableDef[] defs, Action<string, bool, string> onDefSelected, int siblingsShift = 0)
        {
            _onDefSelected = onDefSelected;
            ISelectableElement[] existingElements = _contentTransform.GetComponentsInChildren<ISelectableElement>();

            List<ISelectableElement> contentElements = new List<ISelectableElement>();

            // The loop covers whichever list is longer. With 3 existing elements and 5 defs, 3 are
            // reused and 2 are instantiated. With 5 existing and 3 defs, 3 are reused and the last
            // 2 are deactivated.
            int max = Math.Max(existingElements.Length, defs.Length);
            for (int i = 0; i < max; i++)
            {
                if (defs.Length > i)
                {
                    ISelectableElement element;
                    if (existingElements != null && existingElements.Length > i)
                    {
                        if (existingElements[i] is Component)
                            ((Component)existingElements[i]).gameObject.SetActive(true);

                        element = existingElements[i];
                    }
                    else
                    {
                        element = GameObject.Instantiate(_elementPrefab, _contentTransform).GetComponent<ISelectableElement>();
                    }

                    element.SetupElement(t => OnElementClicked(t), defs[i]);
                    contentElements.Add(element);

                    // The element whose definition is marked current becomes the reference for
                    // later click comparisons.
                    if (defs[i].isCurrentElement)
                        _currentlySelectedElement = element;
                }
                else if (existingElements[i] is Component)
                {
                    ((Component)existingElements[i]).gameObject.SetActive(false);
                }
            }

            for (int j = 0; j < contentElements.Count; j++)
            {
                // Any selected element past siblingsShift is pulled to that index. With
                // siblingsShift 0, a selected element at position 3 moves to the front.
                if (j > siblingsShift && contentElements[j].IsSelected)
                {
                    if (contentElements[j] is Component)
                    {
                        ((Component)contentElements[j]).transform.SetSiblingIndex(siblingsShift);
                    }
                }
            }
        }

        private void OnElementClicked(ISelectableElement clickedElement)
        {
            // A click matches the current element only if both DefIds are non-empty and equal,
            // ignoring case.
            bool isCurrentElementClicked = _currentlySelectedElement != null && !_currentlySelectedElement.DefId.IsNullOrEmpty() && clickedElement.DefId != null && _currentlySelectedElement.DefId.Equals(clickedElement.DefId, StringComparison.OrdinalIgnoreCase);

            // IsSelected is read as the clicked element's state at callback time, which decides
            // between the selection and deselection branches.
            if (clickedElement.IsSelected)
            {
                if (!isCurrentElementClicked)
                {
                    // The old id is captured before the swap, so the callback can report which
                    // element lost the selection, or an empty string if none was selected.
                    string oldSelectedId = _currentlySelectedElement != null ? _currentlySelectedElement.DefId : string.Empty;
                    _currentlySelectedElement?.Select(false);
                    _currentlySelectedElement = clickedElement;
                    _onDefSelected(_currentlySelectedElement.DefId, true, oldSelectedId);
                }
            }
            else
            {
                // Only deselecting the current element clears the selection. Deselecting any other
                // element, or reselecting the current one, changes nothing.
                if (isCurrentElementClicked)
                {
                    _onDefSelected(_currentlySelectedElement.DefId, false, string.Empty);
                    _currentlySelectedElement = null;
                }
            }
        }
    }
}
