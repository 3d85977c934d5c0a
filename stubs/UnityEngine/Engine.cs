// Stand-in for the Unity engine (UnityEngine): behaviours, coroutines, time, logging and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.Step(coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Call(this, methodName));
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float waited;
        internal bool started;
    }

    public class WaitUntil
    {
        internal Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // Unlike Unity, where deltaTime changes with each frame's real length, this stub
            // always returns 0.02, so every Tick counts as exactly a fiftieth of a second.
            get { return 0.02f; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message ?? "Null");
        }

        /// <summary>
        /// In this stub warnings reach the console the same way as plain logs; Unity files them
        /// with a warning log type.
        /// </summary>
        public static void LogWarning(object message)
        {
            Console.WriteLine(message ?? "Null");
        }

        /// <summary>
        /// In this stub errors reach the console the same way as plain logs; Unity files them with
        /// an error log type.
        /// </summary>
        public static void LogError(object message)
        {
            Console.WriteLine(message ?? "Null");
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
        }
    }

    // the frame loop: Start, Update, physics, coroutines, then deferred destroys
    public static class Engine
    {
        static HashSet<Behaviour> started = new HashSet<Behaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();

        public static void Tick()
        {
            List<Behaviour> behaviours = Object.all.OfType<Behaviour>().ToList();
            foreach (Behaviour behaviour in behaviours.Where(Running))
            {
                if (started.Add(behaviour))
                    Call(behaviour, "Start");
            }
            foreach (Behaviour behaviour in behaviours.Where(b => started.Contains(b) && Running(b)))
                Call(behaviour, "Update");
            foreach (Rigidbody body in Object.all.OfType<Rigidbody>().Where(b => !b.isKinematic))
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                coroutines.Remove(coroutine);
                if (coroutine.owner && coroutine.owner.gameObject.activeInHierarchy)
                    Step(coroutine);
            }
            foreach (Object obj in Object.toDestroy.ToList())
                Object.DestroyImmediate(obj);
            Object.toDestroy.Clear();
        }

        public static void Run(float seconds)
        {
            for (float time = 0f; time < seconds; time += Time.deltaTime)
                Tick();
        }

        static bool Running(Behaviour behaviour)
        {
            return behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static bool Ready(Coroutine coroutine)
        {
            object current = coroutine.started ? coroutine.routine.Current : null;
            coroutine.started = true;
            if (current is WaitUntil until)
                return until.predicate();
            if (current is WaitForSeconds wait)
                return (coroutine.waited += Time.deltaTime) >= wait.seconds;
            return true;
        }

        internal static void Step(Coroutine coroutine)
        {
            try
            {
                if (!Ready(coroutine))
                    coroutines.Add(coroutine);
                else if (coroutine.routine.MoveNext())
                {
                    coroutine.waited = 0f;
                    coroutines.Add(coroutine);
                }
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
            }
        }

        internal static object Call(object target, string method)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info == null)
                    continue;
                try
                {
                    return info.Invoke(target, null);
                }
                catch (TargetInvocationException exception)
                {
                    Debug.LogException(exception.InnerException);
                    return null;
                }
            }
            return null;
        }
    }
}
