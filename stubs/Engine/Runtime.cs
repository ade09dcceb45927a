// Stand-in for the Unity engine's native side: the live objects, the messages (Awake, OnEnable, Start,
// FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke timers, Destroy, Instantiate
// cloning with references remapped, and the inspector fill of serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Runtime
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        class State { public bool awoken, started; }
        static readonly Dictionary<MonoBehaviour, State> states = new Dictionary<MonoBehaviour, State>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        /// <summary>While a scene is being built, Awake and OnEnable wait until it is whole.</summary>
        internal static List<MonoBehaviour> deferred;

        class Timer { public MonoBehaviour target; public string method; public double at; public float repeat; public Action action; }
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();

        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear();
            states.Clear();
            behaviours.Clear();
            timers.Clear();
            coroutines.Clear();
            deferred = null;
        }

        /// <summary>Every live GameObject of the scene, in creation order (not assets).</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(g => g.Alive && !g.InAsset).ToList();

        // ---- messages -------------------------------------------------------------------------------------

        internal static MethodInfo Method(Type type, string name, int args)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(All | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>Calls a message on a behaviour if it has one; an exception is printed and the frame goes on.</summary>
        internal static object Message(MonoBehaviour mb, string name, params object[] args)
        {
            var m = Method(mb.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(mb, args); }
            catch (Exception e) { Engine.Report(e); return null; }
        }

        /// <summary>SendMessage: a method of that name with no argument or with one.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object value)
        {
            var m = Method(mb.GetType(), name, 1) ?? Method(mb.GetType(), name, 0);
            if (m == null) return false;
            try { m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (Exception e) { Engine.Report(e); }
            return true;
        }

        /// <summary>Sends a message to every live behaviour (OnApplicationPause from the player).</summary>
        public static void Broadcast(string name, params object[] args)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.Alive && mb.isActiveAndEnabled) Message(mb, name, args);
        }

        internal static bool Awoken(MonoBehaviour mb) => states.TryGetValue(mb, out var s) && s.awoken;

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.Alive || !mb.gameObject.activeInHierarchy) return;
            var s = states[mb];
            if (!s.awoken)
            {
                s.awoken = true;
                Message(mb, "Awake");
            }
            if (mb.Alive && mb.enabled && mb.gameObject.activeInHierarchy) Message(mb, "OnEnable");
        }

        internal static Component Add(GameObject go, Type type, bool fill, int depth = 0)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            if (fill) Fill(c, depth);
            if (c is MonoBehaviour mb)
            {
                states[mb] = new State();
                behaviours.Add(mb);
                if (deferred != null) deferred.Add(mb);
                else Wake(mb);
            }
            return c;
        }

        /// <summary>The behaviours of a subtree that are active and enabled now (before an activity change).</summary>
        internal static HashSet<MonoBehaviour> LiveBehaviours(GameObject go)
        {
            var set = new HashSet<MonoBehaviour>();
            Walk(go, g => { foreach (var c in g.components) if (c is MonoBehaviour mb && mb.isActiveAndEnabled) set.Add(mb); }, true, true);
            return set;
        }

        internal static void ActivityChanged(GameObject go, HashSet<MonoBehaviour> before)
        {
            if (deferred != null) return;
            var all = new List<MonoBehaviour>();
            Walk(go, g => all.AddRange(g.components.OfType<MonoBehaviour>()), true, true);
            foreach (var mb in all)
            {
                bool now = mb.isActiveAndEnabled;
                if (before.Contains(mb) && !now)
                {
                    Message(mb, "OnDisable");
                    coroutines.RemoveAll(c => c.owner == mb);
                }
                else if (!before.Contains(mb) && mb.Alive && mb.gameObject.activeInHierarchy) Wake(mb);
            }
        }

        /// <summary>Runs Awake and OnEnable on what a scene build deferred.</summary>
        internal static void WakeDeferred(List<MonoBehaviour> list)
        {
            foreach (var mb in list) if (mb.Alive && mb.gameObject.activeInHierarchy && !Awoken(mb)) Wake(mb);
        }

        internal static void Walk(GameObject go, Action<GameObject> action, bool includeInactive, bool self)
        {
            if (!go.Alive || (!includeInactive && !go.activeSelf && !self)) return;
            action(go);
            foreach (var child in go.transform.children.ToArray()) Walk(child.gameObject, action, includeInactive, false);
        }

        internal static IEnumerable<Object> FindObjects(Type type) =>
            Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Where(c => type.IsInstanceOfType(c) && c.Alive && (!(c is Behaviour b) || b.enabled)).ToList();

        // ---- the frame ------------------------------------------------------------------------------------

        static IEnumerable<MonoBehaviour> Running() => behaviours.ToArray().Where(mb => mb.Alive && mb.isActiveAndEnabled && Awoken(mb));

        internal static void Tick()
        {
            foreach (var mb in Running())
            {
                var s = states[mb];
                if (!s.started) { s.started = true; Message(mb, "Start"); }
            }
            // FixedUpdate runs exactly once per tick here, after any pending Start and before
            // Update. Unity runs FixedUpdate on its fixed timestep instead, which can be zero
            // times or several times within one rendered frame.
            foreach (var mb in Running()) if (states[mb].started) Message(mb, "FixedUpdate");
            foreach (var mb in Running()) if (states[mb].started) Message(mb, "Update");
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.Ready(false)) Step(c);
            foreach (var t in timers.ToArray())
            {
                if (t.at > Engine.Clock + 1e-9 || !timers.Contains(t)) continue;
                if (t.repeat >= 0f) t.at += Math.Max(t.repeat, Engine.FrameTime);
                else timers.Remove(t);
                if (t.action != null) Engine.Safe(t.action);
                else if (t.target.Alive)
                {
                    var m = Method(t.target.GetType(), t.method, 0);
                    if (m == null) Debug.LogError("Trying to Invoke method: " + t.target.GetType().Name + "." + t.method + " couldn't be called.");
                    else Message(t.target, t.method);
                }
            }
        }

        internal static void LateTick()
        {
            foreach (var mb in Running()) if (states[mb].started) Message(mb, "LateUpdate");
            Engine.EndOfFrame.Add(() =>
            {
                foreach (var c in coroutines.ToArray())
                    if (!c.done && c.Ready(true)) Step(c);
            });
        }

        // ---- timers and coroutines ----------------------------------------------------------------------

        internal static void After(float seconds, Action action) =>
            timers.Add(new Timer { action = action, at = Engine.Clock + Math.Max(seconds, 0f), repeat = -1f });

        internal static void Invoke(MonoBehaviour mb, string method, float time, float repeat) =>
            timers.Add(new Timer { target = mb, method = method, at = Engine.Clock + Math.Max(time, 0f) + (time <= 0f ? Engine.FrameTime / 2 : 0), repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour mb, string method) =>
            timers.RemoveAll(t => t.target == (object)mb && (method == null || t.method == method));

        internal static bool IsInvoking(MonoBehaviour mb, string method) =>
            timers.Any(t => t.target == (object)mb && (method == null || t.method == method));

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            var c = new Coroutine { owner = mb, routine = routine };
            c.stack.Push(routine);
            if (mb.gameObject != null && !mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour mb, Coroutine routine, IEnumerator e)
        {
            foreach (var c in coroutines.Where(c => c.owner == mb && (routine == null && e == null || c == routine || c.routine == e)).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        internal static void StopCoroutine(MonoBehaviour mb, string method)
        {
            // This matches any coroutine whose routine type name contains the method name in angle
            // brackets, so it also stops routines started from an IEnumerator. Unity's string
            // overload only stops coroutines that were started with the string overload of
            // StartCoroutine.
            foreach (var c in coroutines.Where(c => c.owner == mb && c.routine.GetType().Name.Contains("<" + method + ">")).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void Step(Coroutine c)
        {
            c.waiting = null;
            while (c.stack.Count > 0)
            {
                if (c.done || (c.owner.gameObject != null && !c.owner.Alive)) break;
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Engine.Report(e); break; }
                if (!moved) { c.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.Wait(y);
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        // ---- destroy ---------------------------------------------------------------------------------------

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                var live = LiveBehaviours(go);
                var all = new List<GameObject>();
                Walk(go, g => all.Add(g), true, true);
                foreach (var g in all)
                    foreach (var c in g.components.ToArray()) End(c, live.Contains(c as MonoBehaviour));
                go.transform.parentT?.children.Remove(go.transform);
                foreach (var g in all) { g.destroyed = true; objects.Remove(g); }
            }
            else if (obj is Component c && !(c is Transform))
            {
                End(c, c is MonoBehaviour mb && mb.isActiveAndEnabled);
                c.owner?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void End(Component c, bool live)
        {
            if (c is MonoBehaviour mb)
            {
                if (live) Message(mb, "OnDisable");
                if (Awoken(mb)) Message(mb, "OnDestroy");
                states.Remove(mb);
                behaviours.Remove(mb);
                timers.RemoveAll(t => t.target == (object)mb);
                coroutines.RemoveAll(co => co.owner == mb);
            }
            c.destroyed = true;
        }

        // ---- instantiate -------------------------------------------------------------------------------------

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var outer = deferred;
            deferred = new List<MonoBehaviour>();
            var root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, pair.Value, map, false);
            if (parent != null) root.transform.SetParent(parent, worldStays);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            var wake = deferred;
            deferred = outer;
            if (outer != null) outer.AddRange(wake);
            else WakeDeferred(wake);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, placeholder = source.placeholder, activeFlag = source.activeFlag };
            map[source] = go;
            var t = go.transform;
            map[source.transform] = t;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (var c in source.components)
                if (!(c is Transform) && c.Alive) map[c] = Add(go, c.GetType(), false);
            foreach (var child in source.transform.children)
                if (child.gameObject.Alive) CloneTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static bool IsStub(Type t) => t.Assembly == typeof(Runtime).Assembly;

        static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        static IEnumerable<FieldInfo> Fields(Type type, Type stop)
        {
            for (var t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
                    if (IsStub(t) ? !f.IsStatic && !f.IsNotSerialized && !f.IsLiteral : Serialized(f)) yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool asset)
        {
            foreach (var f in Fields(from.GetType(), asset ? typeof(Object) : typeof(Component)))
            {
                if (f.IsInitOnly) continue;
                if (CopyValue(f.GetValue(from), map, 0, out var v)) f.SetValue(to, v);
            }
            if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
        }

        /// <summary>Copies one serialized value: objects of the cloned hierarchy are remapped; false = not copied.</summary>
        static bool CopyValue(object value, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = value;
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return true;
            if (value is Object o) { copy = map.TryGetValue(o, out var m) ? m : o; return true; }
            var type = value.GetType();
            // Every struct is copied whole, whether it is serializable or not. Unity copies only
            // structs it can serialize, so in a Unity clone a field whose struct type lacks the
            // Serializable attribute comes out at its default.
            if (type.IsValueType) return true;
            if (depth > 8 || value is Delegate) return false;
            if (value is Array array)
            {
                var a = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) if (CopyValue(array.GetValue(i), map, depth + 1, out var e)) a.SetValue(e, i);
                copy = a;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) if (CopyValue(item, map, depth + 1, out var e)) list.Add(e);
                copy = list;
                return true;
            }
            if (!(type.IsDefined(typeof(SerializableAttribute), false) || IsStub(type)) || type.GetConstructor(All, null, Type.EmptyTypes, null) == null) return false;
            var inner = Activator.CreateInstance(type, true);
            foreach (var f in Fields(type, typeof(object)))
                if (!f.IsInitOnly && CopyValue(f.GetValue(value), map, depth + 1, out var v)) f.SetValue(inner, v);
            copy = inner;
            return true;
        }

        // ---- inspector fill ----------------------------------------------------------------------------------

        /// <summary>Fills what the editor leaves filled: object fields get placeholders on a child named after the
        /// field, serializable classes get new, lists and arrays an empty one, strings "".</summary>
        internal static void Fill(object target, int depth, GameObject holder = null)
        {
            holder = holder ?? (target as Component)?.gameObject;
            if (holder == null || depth > 4) return;
            for (var t = target.GetType(); t != null && t != typeof(object) && !IsStub(t); t = t.BaseType)
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f) || f.GetValue(target) != null) continue;
                    var ft = f.FieldType;
                    object v = null;
                    if (ft == typeof(string)) v = "";
                    else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                    else if (typeof(Object).IsAssignableFrom(ft))
                    {
                        if (ft.IsAbstract || f.IsDefined(typeof(HideInInspector), true)) continue;
                        // Unity leaves an unassigned object reference null. This stub gives the
                        // field a new object named after it instead. For GameObject and component
                        // types, that object is a child GameObject under the holder, carrying a
                        // component that is filled in turn one level deeper.
                        v = Placeholder(ft, f.Name, holder, depth);
                    }
                    else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(All, null, Type.EmptyTypes, null) != null)
                    {
                        v = Activator.CreateInstance(ft, true);
                        Fill(v, depth + 1, holder);
                    }
                    if (v != null) f.SetValue(target, v);
                }
        }

        static Object Placeholder(Type type, string name, GameObject holder, int depth)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name) { placeholder = true };
                go.transform.SetParent(holder.transform, false);
                if (type == typeof(GameObject)) return go;
                return Add(go, type, true, depth + 1);
            }
            var asset = typeof(ScriptableObject).IsAssignableFrom(type)
                ? ScriptableObject.CreateInstance(type)
                : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        /// <summary>Fills every component of a freshly built scene.</summary>
        internal static void FillAll(IEnumerable<GameObject> built)
        {
            foreach (var go in built.ToList())
                foreach (var c in go.components.ToArray()) Fill(c, 0);
        }
    }
}
