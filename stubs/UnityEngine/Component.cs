// Stand-in for the Unity engine: Component, Transform and Behaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        /// <summary>
        /// A tag that is not defined just compares false in this stub; Unity logs an error for an
        /// undefined tag.
        /// </summary>
        public bool CompareTag(string value)
        {
            return owner.tag == value;
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return owner.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }
    }

    /// <summary>
    /// Position, rotation, scale and the parent/child tree. The world position is what is stored;
    /// localPosition is the position less the parent's position (rotation and scale of parents are
    /// not applied). Moving a parent moves its children with it.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 worldPosition;

        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 delta = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children) child.Shift(delta);
            }
        }

        void Shift(Vector3 delta)
        {
            worldPosition += delta;
            foreach (Transform child in children) child.Shift(delta);
        }

        public Vector3 localPosition
        {
            get { return parentTransform == null ? worldPosition : worldPosition - parentTransform.worldPosition; }
            set { position = parentTransform == null ? value : parentTransform.worldPosition + value; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            for (Transform t = newParent; t != null; t = t.parentTransform)
                if (t == this) throw new InvalidOperationException("A transform cannot be its own ancestor.");
            Vector3 local = localPosition;
            Engine.ChangeActivation(owner, () =>
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = newParent;
                if (newParent != null) newParent.children.Add(this);
            });
            // Only the position is restored here: reparenting never changes rotation or localScale
            // in this stub, whereas Unity adjusts them so that world rotation and scale stay, or
            // local ones do when worldPositionStays is false.
            if (!worldPositionStays) localPosition = local;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>A child by name, or a path of names separated by '/'.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                    if (child.name == part) { next = child; break; }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public void SetAsLastSibling()
        {
            // A root transform keeps its place in this stub; Unity moves it to the end of the
            // scene's root objects.
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }
    }

    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        bool enabledValue = true;
        [EngineState] internal bool awoken;
        [EngineState] internal bool live;
        [EngineState] internal bool started;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (value == enabledValue) return;
                enabledValue = value;
                if (Engine.loading || !awoken || destroyed || !owner.activeInHierarchy) return;
                if (value) Engine.Wake(this);
                else Engine.Sleep(this, false);
            }
        }
    }
}
