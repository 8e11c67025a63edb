using System.Collections.Generic;
using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace DraviBex.Chests
{
    /// <summary>
    /// The strip of a roulette: a view a reward in a row, scrolled left until the winning one
    /// reaches the start.
    /// </summary>
    public class ChestRewardItemsScroll : MonoBehaviour
    {
        [SerializeField]
        protected ScrollRect _scrollRect;
        [SerializeField]
        private string _style;
        [SerializeField]
        private float _itemWidth = 200f;
        [SerializeField]
        private float _scrollTime = 1.5f;

        protected GameObject _actualRewardItem;
        protected Vector3 _startPos;
        protected float _startScrollLength;
        protected float _scrollLength;

        private void Awake()
        {
            if (_scrollRect != null && _scrollRect.content != null)
            {
                _startPos = _scrollRect.content.localPosition;
            }
        }

        /// <summary>
        /// Replaces the views with one per item, back at the start, and sets the length to the
        /// winning one.
        /// </summary>
        public void GenerateItems(List<ChestsRewardDef> items, int win)
        {
            var content = Content();
            foreach (Transform child in content)
            {
                Destroy(child.gameObject);
            }
            content.localPosition = _startPos;
            var visualizer = ContainerHolder.Container.Resolve<ChestsRewardVisualizer>();
            for (var i = 0; i < items.Count; i++)
            {
                var view = visualizer.GetRewardView(items[i], _style);
                content.AddChild(view.transform);
                view.transform.localPosition = new Vector3(i * _itemWidth, 0f, 0f);
                if (i == win)
                {
                    _actualRewardItem = view;
                }
            }
            _startScrollLength = win * _itemWidth;
            _scrollLength = _startScrollLength;
        }

        /// <summary>
        /// Ends the scroll on the winning item at once.
        /// </summary>
        public void StopAtFinalReward()
        {
            ClampToFinalReward();
        }

        protected virtual void ClampToFinalReward()
        {
            if (_actualRewardItem == null)
            {
                return;
            }
            var pos = _startPos;
            pos.x -= _startScrollLength;
            _scrollRect.content.localPosition = pos;
            _scrollLength = 0;
        }

        private void Update()
        {
            if (_scrollLength <= 0 || _scrollRect.content == null)
            {
                return;
            }
            var step = Mathf.Min(_scrollLength, _startScrollLength / _scrollTime * Time.deltaTime);
            var pos = _scrollRect.content.localPosition;
            pos.x -= step;
            _scrollRect.content.localPosition = pos;
            _scrollLength -= step;
        }

        // The content that holds the views; made under the scroll where the prefab has none.
        private RectTransform Content()
        {
            if (_scrollRect.content == null)
            {
                var content = new GameObject("Content").AddComponent<RectTransform>();
                _scrollRect.transform.AddChild(content);
                _scrollRect.content = content;
                _startPos = content.localPosition;
            }
            return _scrollRect.content;
        }
    }
}
