// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform,
// RectTransform and the inspector attributes. The lifecycle, coroutines, cloning and scenes behind them
// live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model. Objects compare as null once destroyed, and game objects hold
    /// their components and a Transform tree. Lifecycle, coroutine, invoke, cloning and scene work
    /// is handed to the Engine class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>Unity's null check: a destroyed object counts as null.</summary>
        public static implicit operator bool(Object obj) { return !IsNull(obj); }

        static bool IsNull(Object obj) { return ReferenceEquals(obj, null) || obj.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>Clones the whole object tree, pointing references inside it at the clone's parts.</summary>
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        /// <summary>
        /// Unity applies this only to root objects and warns about a child. Here a child, or a
        /// component on one, marks its whole root hierarchy instead.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.sceneName = Engine.DontDestroyScene;
        }

        /// <summary>Active objects of the loaded scenes holding a T.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T self) found.Add(self);
                foreach (Component c in go.components)
                    if (c is T t && (!(c is Behaviour b) || b.enabled)) found.Add(t);
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform ownTransform;
        internal bool activeFlag = true;
        /// <summary>Scene of a root object; null for a prefab, which is never part of a scene.</summary>
        internal string sceneName;
        string tagName = "Untagged";

        /// <summary>
        /// Any number is stored, unlike Unity, which rejects a layer outside 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool isRect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            ownTransform = isRect ? new RectTransform() : new Transform();
            ownTransform.gameObject = this;
            this.components.Add(ownTransform);
            sceneName = Engine.ActiveSceneName;
            Engine.Register(this);
            foreach (Type type in components)
                if (type != typeof(RectTransform) && type != typeof(Transform)) AddComponent(type);
        }

        public Transform transform { get { return ownTransform; } }

        /// <summary>
        /// Any tag is accepted, and CompareTag only compares strings. Unity throws on setting a tag
        /// the project does not define and reports an error when CompareTag is given one.
        /// </summary>
        public string tag
        {
            get { return tagName; }
            set { tagName = value; }
        }

        public bool activeSelf { get { return activeFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = ownTransform; t != null; t = t.parentTransform)
                    if (!t.gameObject.activeFlag) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            Engine.ChangeHierarchy(this, () => activeFlag = value);
        }

        public bool CompareTag(string tag) { return tagName == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            component.OnAdded();
            Engine.Added(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return null;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.LiveObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject ownerObject;

        public GameObject gameObject
        {
            get { return ownerObject; }
            internal set { ownerObject = value; }
        }

        public Transform transform { get { return ownerObject.transform; } }

        public override string name
        {
            get { return ownerObject.name; }
            set { ownerObject.name = value; }
        }

        public string tag
        {
            get { return ownerObject.tag; }
            set { ownerObject.tag = value; }
        }

        public bool CompareTag(string tag) { return ownerObject.CompareTag(tag); }

        public T GetComponent<T>() where T : class { return ownerObject.GetComponent<T>(); }

        /// <summary>Called once the component sits on its object (colliders size themselves here).</summary>
        internal virtual void OnAdded() { }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return enabledFlag && !destroyed && ownerObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnableCalled, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        /// <summary>Finds the method by name, private ones of base classes too.</summary>
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object result = Engine.CallByName(this, methodName, value);
            return Engine.StartCoroutine(this, result as IEnumerator, methodName);
        }

        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }

        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

        public void CancelInvoke() { Engine.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    public class Transform : Component
    {
        internal Vector3 localPositionValue;
        internal Quaternion localRotationValue = Quaternion.identity;
        internal Vector3 localScaleValue = Vector3.one;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue); }
            set { localPositionValue = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
            set { localRotationValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotationValue.eulerAngles; }
            set { localRotationValue = Quaternion.Euler(value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null) t = t.parentTransform;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        /// <summary>Keeps the world position, rotation and scale unless told otherwise, as Unity does.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == parentTransform) return;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            Engine.ChangeHierarchy(gameObject, () =>
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                else Engine.RemoveRoot(gameObject);
                parentTransform = parent;
                if (parent != null) parent.children.Add(this);
                else
                {
                    gameObject.sceneName = Engine.ActiveSceneName;
                    Engine.AddRoot(gameObject);
                }
            });
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
                localScaleValue = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, point);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 unrotated = Quaternion.Inverse(localRotationValue) * (local - localPositionValue);
            return new Vector3(Divide(unrotated.x, localScaleValue.x), Divide(unrotated.y, localScaleValue.y), Divide(unrotated.z, localScaleValue.z));
        }

        static float Divide(float a, float b) { return Math.Abs(b) < 1e-9f ? 0f : a / b; }
    }

    /// <summary>A UI transform; its anchored position is its local position under its parent.</summary>
    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// Anchors are ignored, unlike Unity, which measures this from the anchor reference point
        /// rather than from the parent's origin.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = new Vector3(value.x, value.y, localPositionValue.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }
    }
}
