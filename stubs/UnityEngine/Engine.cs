// Stand-in for the Unity engine's player loop: time, input, coroutines and the frame loop.
// Engine (LoadScene, Step, NextFrame) and Input.Touch are not engine API: they are for the
// start (play/) and the tests, which do the engine's part of running the game.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>
    /// Touch state that the start sets; the button-down state lasts one frame.
    /// </summary>
    public static class Input
    {
        private static bool _down;
        private static bool _held;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _down;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && _held;
        }

        /// <summary>
        /// For the start and the tests: the touch is at this point, pressed or not.
        /// </summary>
        public static void Touch(Vector3 position, bool pressed)
        {
            _down = pressed && !_held;
            _held = pressed;
            mousePosition = position;
        }

        internal static void EndFrame()
        {
            _down = false;
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    /// <summary>
    /// The frame loop (not engine API). LoadScene wakes the built scene as the engine does after
    /// reading a scene file; Step runs one frame.
    /// </summary>
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public int Frame;
            public float WakeAt;
            public WWW Download;
        }

        internal static List<GameObject> Scene = new List<GameObject>();
        private static List<Routine> Routines = new List<Routine>();
        private static List<Object> ToDestroy = new List<Object>();
        private static List<Action> NextFrameActions = new List<Action>();
        private static bool Loaded;
        private static int FrameCount;

        /// <summary>
        /// Awake on every component of the active objects; Start comes before each component's
        /// first Update.
        /// </summary>
        public static void LoadScene()
        {
            Loaded = true;
            foreach (var go in Scene.ToArray())
            {
                Wake(go);
            }
        }

        /// <summary>
        /// Runs an action at the start of the next frame, as an SDK's answer arrives.
        /// </summary>
        public static void NextFrame(Action action)
        {
            NextFrameActions.Add(action);
        }

        /// <summary>
        /// One frame of the given length in real seconds; game time runs Time.timeScale faster.
        /// </summary>
        public static void Step(float seconds)
        {
            FrameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var actions = NextFrameActions;
            NextFrameActions = new List<Action>();
            actions.ForEach(action => action());
            var behaviours = LiveBehaviours();
            foreach (var behaviour in behaviours)
            {
                if (!behaviour.Started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Started = true;
                    if (behaviour.Call("Start") is IEnumerator routine)
                    {
                        StartCoroutine(behaviour, routine);
                    }
                }
            }
            foreach (var behaviour in behaviours)
            {
                if (behaviour.Started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call("Update");
                }
            }
            foreach (var routine in Routines.ToArray())
            {
                if (Routines.Contains(routine) && routine.Frame < FrameCount && Time.time >= routine.WakeAt
                    && (routine.Download == null || routine.Download.isDone))
                {
                    Advance(routine);
                }
            }
            Input.EndFrame();
            foreach (var obj in ToDestroy.ToArray())
            {
                DestroyNow(obj);
            }
            ToDestroy.Clear();
        }

        internal static List<GameObject> LiveObjects()
        {
            return Scene.FindAll(go => go.activeInHierarchy);
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in LiveObjects())
            {
                list.AddRange(go.GetComponents<MonoBehaviour>());
            }
            return list;
        }

        internal static void Wake(GameObject root)
        {
            if (!Loaded || root.IsAsset)
            {
                return;
            }
            foreach (var go in root.Tree())
            {
                foreach (var behaviour in go.GetComponents<MonoBehaviour>())
                {
                    if (!behaviour.Awoken && go.activeInHierarchy && !go.IsDestroyed)
                    {
                        behaviour.Awoken = true;
                        behaviour.Call("Awake");
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { Owner = owner, Body = body };
            Routines.Add(routine);
            Advance(routine);
            return new Coroutine();
        }

        /// <summary>
        /// Runs the coroutine to its next yield: null waits a frame, WaitForSeconds scaled game
        /// time, a WWW its download.
        /// </summary>
        private static void Advance(Routine routine)
        {
            bool more;
            try
            {
                more = routine.Body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                Routines.Remove(routine);
                return;
            }
            var wait = routine.Body.Current as WaitForSeconds;
            routine.Frame = FrameCount;
            routine.WakeAt = wait == null ? 0 : Time.time + wait.Seconds;
            routine.Download = routine.Body.Current as WWW;
        }

        /// <summary>
        /// A coroutine stops when its object is deactivated or destroyed.
        /// </summary>
        internal static void StopStoppedRoutines()
        {
            Routines.RemoveAll(r => r.Owner.IsDestroyed || !r.Owner.gameObject.activeInHierarchy);
        }

        internal static void DestroyLater(Object obj)
        {
            ToDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            var root = obj as GameObject ?? (obj as Component)?.gameObject;
            if (root == null || root.IsDestroyed)
            {
                return;
            }
            foreach (var go in root.Tree())
            {
                go.IsDestroyed = true;
                go.Components.ForEach(component => component.IsDestroyed = true);
                Scene.Remove(go);
            }
            root.transform.SetParent(null);
            StopStoppedRoutines();
        }
    }
}
