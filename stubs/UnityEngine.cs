// Stand-in for Unity's UnityEngine API (the host engine, not rebuilt here): only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of every engine object. A destroyed object compares equal to null.</summary>
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static void Destroy(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed)
            {
                return;
            }
            // Destruction happens at once, so the object already compares equal to null straight
            // after this call, unlike Unity, which waits until the end of the current frame.
            o.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        /// <summary>First component of type T on a live object active in the hierarchy, in hierarchy order.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject root in Host.Roots)
            {
                foreach (T found in Transform.Active<T>(root.transform))
                {
                    return found;
                }
            }
            return null;
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            if (other is Object o)
            {
                return this == o;
            }
            return other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly long order;
        private readonly Transform trans;
        private bool active = true;

        /// <summary>A new object is active and at the root.</summary>
        public GameObject(string name)
        {
            this.name = name;
            trans = new Transform();
            trans.owner = this;
            components.Add(trans);
            order = Host.Register(this);
        }

        public Transform transform
        {
            get { return trans; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active)
                {
                    return false;
                }
                Transform p = trans.parent;
                return ReferenceEquals(p, null) || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            Messages.Changed(this, was);
        }

        /// <summary>Attaches a new component; on an active object it gets Awake then OnEnable at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Messages.Wake(mb);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            Messages.Send(this, methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            Messages.Send(this, methodName, value);
        }

        /// <summary>
        /// No script gets OnDestroy here, unlike Unity, which sends it to every script on the
        /// object and its children; only the enabled ones receive OnDisable.
        /// </summary>
        internal override void DestroyNow()
        {
            if (activeInHierarchy)
            {
                Messages.Deactivate(this);
            }
            trans.Detach();
            MarkDestroyed(this);
        }

        internal static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb)
                {
                    Host.StopCoroutines(mb);
                }
            }
            foreach (Transform child in go.trans.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }
    }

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

        /// <summary>The name of its gameObject.</summary>
        public override string name
        {
            get { return owner == null ? base.name : owner.name; }
            set
            {
                if (owner == null)
                {
                    base.name = value;
                }
                else
                {
                    owner.name = value;
                }
            }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        internal override void DestroyNow()
        {
            if (this is Transform)
            {
                // Returns silently here, unlike Unity, which logs an error when asked to destroy a
                // Transform.
                return; // a Transform goes only with its GameObject
            }
            // The script gets OnDisable but never OnDestroy, unlike Unity, which sends both.
            if (this is MonoBehaviour mb)
            {
                Messages.Disable(mb);
            }
            destroyed = true;
            owner.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enabledState;
        internal bool started;

        /// <summary>Runs the routine up to its first yield now; the player loop continues it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal int yieldFrame;
        internal float resumeAt;
        internal bool stopped;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Finds and calls script methods by name (lifecycle messages and SendMessage).</summary>
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo> zeroArgCache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Methods with that name declared on the type or any base type, most derived first.</summary>
        private static IEnumerable<MethodInfo> Named(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition)
                    {
                        yield return m;
                    }
                }
            }
        }

        private static MethodInfo ZeroArg(Type type, string name)
        {
            if (!zeroArgCache.TryGetValue((type, name), out MethodInfo found))
            {
                foreach (MethodInfo m in Named(type, name))
                {
                    if (m.GetParameters().Length == 0)
                    {
                        found = m;
                        break;
                    }
                }
                zeroArgCache[(type, name)] = found;
            }
            return found;
        }

        private static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        /// <summary>Calls a lifecycle message (Awake, OnEnable, Start, ...) if the script has it.</summary>
        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = ZeroArg(mb.GetType(), name);
            if (m == null)
            {
                return;
            }
            Invoke(mb, m, null);
        }

        internal static void Send(GameObject go, string methodName, object value)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour mb))
                {
                    continue;
                }
                MethodInfo m = Pick(mb.GetType(), methodName, value, out object[] args);
                if (m != null)
                {
                    received = true;
                    Invoke(mb, m, args);
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>The receiver for a value: exact parameter type, else assignable, else no parameter.</summary>
        private static MethodInfo Pick(Type type, string name, object value, out object[] args)
        {
            MethodInfo zero = null;
            var one = new List<MethodInfo>();
            foreach (MethodInfo m in Named(type, name))
            {
                int count = m.GetParameters().Length;
                if (count == 0 && zero == null)
                {
                    zero = m;
                }
                else if (count == 1)
                {
                    one.Add(m);
                }
            }
            args = null;
            if (value == null)
            {
                if (zero != null)
                {
                    return zero;
                }
                if (one.Count > 0)
                {
                    Type p = one[0].GetParameters()[0].ParameterType;
                    args = new[] { p.IsValueType ? Activator.CreateInstance(p) : null };
                    return one[0];
                }
                return null;
            }
            Type vt = value.GetType();
            foreach (MethodInfo m in one)
            {
                if (m.GetParameters()[0].ParameterType == vt)
                {
                    args = new[] { value };
                    return m;
                }
            }
            foreach (MethodInfo m in one)
            {
                if (m.GetParameters()[0].ParameterType.IsAssignableFrom(vt))
                {
                    args = new[] { value };
                    return m;
                }
            }
            return zero;
        }

        /// <summary>Sends what an object's change of activeInHierarchy calls for.</summary>
        internal static void Changed(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (wasActive && !now)
            {
                Deactivate(go);
            }
            else if (!wasActive && now)
            {
                Activate(go);
            }
        }

        /// <summary>Calls act on every script of the object and its descendants, parents first.</summary>
        private static void EachScript(GameObject go, Action<MonoBehaviour> act)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    act(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                EachScript(child.gameObject, act);
            }
        }

        /// <summary>Awake (once) and OnEnable to the object and its active descendants, parents first.</summary>
        internal static void Activate(GameObject go)
        {
            EachScript(go, Wake);
        }

        /// <summary>Awake (once) then OnEnable, if its object is active and no scene is loading.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (Host.loading || mb.destroyed || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabledState || mb.destroyed || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            mb.enabledState = true;
            Call(mb, "OnEnable");
        }

        /// <summary>OnDisable to every enabled script of the object and its descendants, parents first.</summary>
        internal static void Deactivate(GameObject go)
        {
            EachScript(go, Disable);
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (mb.enabledState)
            {
                mb.enabledState = false;
                Call(mb, "OnDisable");
            }
            Host.StopCoroutines(mb);
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        /// <summary>Setting it keeps the local position and rotation as they are.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            // Unity's setter keeps the world position and rotation instead, so a reparented object
            // here can move in the world: with localPosition (1,0,0), going under a parent at
            // (5,0,0) puts it at (6,0,0).
            set { SetParent(value); }
        }

        /// <summary>
        /// Like the parent setter, this keeps the local pose, unlike Unity's one-argument
        /// SetParent, which keeps the world position and rotation.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (ReferenceEquals(newParent, parentTransform))
            {
                return;
            }
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            Detach();
            parentTransform = newParent;
            if (ReferenceEquals(newParent, null))
            {
                Host.AddRoot(go);
            }
            else
            {
                newParent.children.Add(this);
            }
            Messages.Changed(go, was);
        }

        internal void Detach()
        {
            if (ReferenceEquals(parentTransform, null))
            {
                Host.RemoveRoot(gameObject);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = null;
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int i)
        {
            return children[i];
        }

        /// <summary>A direct child by name; a name with '/' walks a path.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                {
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        /// <summary>World position: parent position + parent rotation * local (no scale).</summary>
        public Vector3 position
        {
            get
            {
                if (ReferenceEquals(parentTransform, null))
                {
                    return localPosition;
                }
                return parentTransform.position + parentTransform.rotation * localPosition;
            }
            set
            {
                if (ReferenceEquals(parentTransform, null))
                {
                    localPosition = value;
                }
                else
                {
                    localPosition = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                }
            }
        }

        public Quaternion rotation
        {
            get
            {
                if (ReferenceEquals(parentTransform, null))
                {
                    return localRotation;
                }
                return parentTransform.rotation * localRotation;
            }
            set
            {
                if (ReferenceEquals(parentTransform, null))
                {
                    localRotation = value;
                }
                else
                {
                    localRotation = Quaternion.Inverse(parentTransform.rotation) * value;
                }
            }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>Components of type T on this object and its descendants that are active in the hierarchy, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return new List<T>(Active<T>(this)).ToArray();
        }

        /// <summary>Live components of type T on t and its descendants that are active in the hierarchy, depth first.</summary>
        internal static IEnumerable<T> Active<T>(Transform t)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                yield break;
            }
            foreach (Component c in t.gameObject.components)
            {
                if (!c.destroyed && c is T found)
                {
                    yield return found;
                }
            }
            foreach (Transform child in t.children)
            {
                foreach (T found in Active<T>(child))
                {
                    yield return found;
                }
            }
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (a - b).magnitude;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y)
        {
            this.x = x;
            this.y = y;
            z = 0f;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get
            {
                float m = magnitude;
                return m > 1e-5f ? this / m : zero;
            }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        /// <summary>Approximate equality, as in Unity.</summary>
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 v && x == v.x && y == v.y && z == v.z;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        /// <summary>Degrees; rotates around z first, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0f, 1f, 0f, y) * Axis(1f, 0f, 0f, x) * Axis(0f, 0f, 1f, z);
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        private static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        /// <summary>Looks along forward with Vector3.up as up; identity for a zero vector.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.magnitude < 1e-6f)
            {
                return identity;
            }
            Vector3 f = forward.normalized;
            Vector3 r = Vector3.Cross(Vector3.up, f);
            r = r.magnitude < 1e-6f ? Vector3.right : r.normalized;
            Vector3 u = Vector3.Cross(f, r);
            // Rotation matrix with columns r, u, f.
            float m00 = r.x, m01 = u.x, m02 = f.x;
            float m10 = r.y, m11 = u.y, m12 = f.y;
            float m20 = r.z, m21 = u.z, m22 = f.z;
            float trace = m00 + m11 + m22;
            Quaternion q;
            if (trace > 0f)
            {
                float s = (float)Math.Sqrt(trace + 1f) * 2f;
                q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            else if (m00 > m11 && m00 > m22)
            {
                float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
                q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            else if (m11 > m22)
            {
                float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
                q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            else
            {
                float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
                q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
            }
            return q;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2f;
            return v + t * q.w + Vector3.Cross(u, t);
        }

        /// <summary>Degrees in 0..360; the inverse of Euler.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                // Elements of the rotation matrix Ry * Rx * Rz.
                double m00 = 1 - 2 * (y * y + z * z);
                double m02 = 2 * (x * z + w * y);
                double m10 = 2 * (x * y + w * z);
                double m11 = 1 - 2 * (x * x + z * z);
                double m12 = 2 * (y * z - w * x);
                double m20 = 2 * (x * z - w * y);
                double m22 = 1 - 2 * (x * x + y * y);
                double sx = Math.Clamp(-m12, -1.0, 1.0);
                double ax = Math.Asin(sx);
                double ay;
                double az;
                if (Math.Abs(sx) < 0.999999)
                {
                    ay = Math.Atan2(m02, m22);
                    az = Math.Atan2(m10, m11);
                }
                else
                {
                    ay = Math.Atan2(-m20, m00);
                    az = 0;
                }
                return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
            }
        }

        private static float Degrees(double radians)
        {
            double d = radians * 180.0 / Math.PI % 360.0;
            if (d < 0)
            {
                d += 360.0;
            }
            return (float)d;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
    }

    public static class Random
    {
        private static readonly System.Random rng = new System.Random();

        /// <summary>min included, max excluded.</summary>
        public static int Range(int min, int max)
        {
            return min >= max ? min : rng.Next(min, max);
        }

        /// <summary>min and max both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (rng.Next(0, 16777217) / 16777216f);
        }
    }

    public static class Time
    {
        /// <summary>Set by the host loop.</summary>
        public static float time { get; internal set; }
        /// <summary>
        /// Stays a fixed 1/30 until something sets it, unlike Unity, which measures each frame's
        /// length.
        /// </summary>
        public static float deltaTime { get; internal set; } = 1f / 30f;
    }

    public static class Input
    {
        internal static bool pressed;
        internal static bool down;
        internal static bool up;
        internal static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Any button other than 0 reads false here, unlike Unity, where 1 and 2 are the right and
        /// middle mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && pressed; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        internal static void Reset()
        {
            pressed = down = up = false;
            touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>At its transform's position looking along +z; its rotation is ignored.</summary>
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The first Camera on an object active in the hierarchy.</summary>
        public static Camera main
        {
            // Ignores tags here: Unity answers only a camera tagged MainCamera, so an untagged
            // camera can come back here where Unity gives null.
            get { return FindObjectOfType<Camera>(); }
        }

        /// <summary>World half-height of the view at that distance in front of the camera.</summary>
        private float HalfHeight(float distance)
        {
            return orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 cam = transform.position;
            float halfScreen = Screen.height / 2f;
            float size = HalfHeight(screen.z);
            return new Vector3(
                cam.x + (screen.x - Screen.width / 2f) / halfScreen * size,
                cam.y + (screen.y - halfScreen) / halfScreen * size,
                cam.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 cam = transform.position;
            float halfScreen = Screen.height / 2f;
            float distance = world.z - cam.z;
            float size = HalfHeight(distance);
            return new Vector3(
                (world.x - cam.x) / size * halfScreen + Screen.width / 2f,
                (world.y - cam.y) / size * halfScreen + halfScreen,
                distance);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here and fixed at 800 by 1200 until set; in Unity both are read-only and come
        /// from the display or window.
        /// </summary>
        public static int width { get; set; } = 800;
        public static int height { get; set; } = 1200;
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    public static class Application
    {
        /// <summary>Set by the host (Host.DataPath); null until then.</summary>
        public static string persistentDataPath { get; internal set; }

        public static RuntimePlatform platform
        {
            // Always LinuxPlayer here, whatever the machine, unlike Unity, which reports the
            // platform actually running.
            get { return RuntimePlatform.LinuxPlayer; }
        }
    }

    /// <summary>Kept in memory; Save writes playerprefs.txt (key=value lines) in Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> cache;

        private static string FilePath
        {
            get
            {
                string dir = Application.persistentDataPath;
                return string.IsNullOrEmpty(dir) ? null : Path.Combine(dir, "playerprefs.txt");
            }
        }

        private static Dictionary<string, int> Values
        {
            get
            {
                if (cache == null)
                {
                    cache = new Dictionary<string, int>();
                    string path = FilePath;
                    if (path != null && File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int eq = line.LastIndexOf('=');
                            if (eq > 0 && int.TryParse(line.Substring(eq + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v))
                            {
                                cache[line.Substring(0, eq)] = v;
                            }
                        }
                    }
                }
                return cache;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void Save()
        {
            string path = FilePath;
            if (path == null)
            {
                return;
            }
            var keys = new List<string>(Values.Keys);
            keys.Sort(StringComparer.Ordinal);
            var lines = new List<string>();
            foreach (string k in keys)
            {
                lines.Add(k + "=" + Values[k].ToString(CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(path, lines);
        }

        /// <summary>Forgets the in-memory values; they are read again from the file on next use.</summary>
        internal static void DropCache()
        {
            cache = null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Out.WriteLine("Error: " + message);
        }

        /// <summary>Also adds it to Host.Exceptions.</summary>
        public static void LogException(Exception e)
        {
            Console.Out.WriteLine(e);
            Host.Exceptions.Add(e);
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>Its transform's world position.</summary>
        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Vector3 velocity { get; set; }
    }

    public class Collision
    {
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, List<KeyValuePair<string, float>>> clipEvents = new Dictionary<string, List<KeyValuePair<string, float>>>();

        public void SetTrigger(string name)
        {
            Schedule(name);
        }

        public void Play(string stateName)
        {
            Schedule(stateName);
        }

        /// <summary>Host side: when that trigger is set or that state is played, the clip's event
        /// calls method on this gameObject by SendMessage after seconds.</summary>
        public void AddClipEvent(string triggerOrState, string method, float seconds)
        {
            if (!clipEvents.TryGetValue(triggerOrState, out List<KeyValuePair<string, float>> list))
            {
                list = new List<KeyValuePair<string, float>>();
                clipEvents[triggerOrState] = list;
            }
            list.Add(new KeyValuePair<string, float>(method, seconds));
        }

        private void Schedule(string name)
        {
            if (clipEvents.TryGetValue(name, out List<KeyValuePair<string, float>> list))
            {
                foreach (KeyValuePair<string, float> e in list)
                {
                    Host.ScheduleClipEvent(this, e.Key, Time.time + e.Value);
                }
            }
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>A device: it only remembers what it played.</summary>
    public class AudioSource : Behaviour
    {
        /// <summary>Host side: every clip played, in order.</summary>
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }

    /// <summary>Meant for fields; no usage restriction, since a script also puts it on a property.</summary>
    public class HideInInspector : Attribute
    {
    }
}
