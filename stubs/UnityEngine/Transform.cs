// Stand-in for the engine's Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> _children = new List<Transform>();
        [NonSerialized]
        private Transform _parent;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return _parent == null ? this : _parent.root; }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            return rotation * Vector3.Scale(lossyScale, p) + position;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent)
            {
                return;
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            GameObject oldRoot = root.gameObject;
            _parent?._children.Remove(this);
            _parent = p;
            p?._children.Add(this);
            if (p == null)
            {
                gameObject._scene = oldRoot._scene;
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            Engine.Refresh(gameObject);
        }

        // Hands children and parent over to the transform that replaces this one.
        internal void MoveTo(Transform t)
        {
            t.localPosition = localPosition;
            t.localRotation = localRotation;
            t.localScale = localScale;
            t._parent = _parent;
            if (_parent != null)
            {
                _parent._children[_parent._children.IndexOf(this)] = t;
            }
            foreach (Transform c in _children)
            {
                c._parent = t;
                t._children.Add(c);
            }
            _children.Clear();
            _parent = null;
        }

        internal void Detach()
        {
            _parent?._children.Remove(this);
            _parent = null;
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException, where Unity
            // throws its own exception about a child out of bounds.
            return _children[index];
        }

        public int GetSiblingIndex()
        {
            // A root transform always reports 0 here, where Unity gives its place among the
            // scene's root objects.
            return _parent == null ? 0 : _parent._children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            // On a root transform this does nothing, where Unity reorders the scene's root
            // objects.
            if (_parent != null)
            {
                _parent._children.Remove(this);
                _parent._children.Insert(Mathf.Clamp(index, 0, _parent._children.Count), this);
            }
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t._children.Find(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            // This iterates a copy of the child list, so reparenting children inside a foreach
            // still visits each child present at the start. Unity's enumerator reads the live list
            // by index.
            return _children.ToArray().GetEnumerator();
        }
    }
}
