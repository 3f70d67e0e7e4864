/*
 * Extension helpers for MonoBehaviour, Transform, GameObject and arrays: a liveness check, Unity's
 * name-based Invoke scheduling driven by a delegate's method name, starting coroutines wrapped in
 * JellyCoroutine, single-axis position setters, a component lookup that logs a warning when
 * nothing is found, and copying an array without one element. The helpers share no state and can
 * be called in any order.
 */
using System;
using MideRel.Coroutines;
using MideRel.Logs;
using UnityEngine;

namespace MideRel.Extensions
{
    public static class MonoExtentions
    {
        public static bool IsAlive(this MonoBehaviour monoBehaviour)
        {
            // Unity's overloaded null comparison also treats destroyed objects as null, so this
            // returns false after destruction.
            return monoBehaviour != null && monoBehaviour.gameObject != null;
        }
        
        public static void Invoke(this MonoBehaviour monoBehaviour, Action action, float time)
        {
            // Only the delegate's method name reaches Unity, which looks that name up on this
            // MonoBehaviour's own class. The delegate's target instance is not used.
            monoBehaviour.Invoke(action.Method.Name, time);
        }

        public static void InvokeMethodRepeating(this MonoBehaviour monoBehaviour, Action action, float delay,
            float repeatTime)
        {
            monoBehaviour.InvokeRepeating(action.Method.Name, delay, repeatTime);
        }

        public static void CancelMethodRepeating(this MonoBehaviour monoBehaviour, Action action)
        {
            // Cancels every pending Invoke or InvokeRepeating on this behaviour that uses the same
            // method name.
            monoBehaviour.CancelInvoke(action.Method.Name);
        }

        public static Coroutine StartJellyCoroutine(this MonoBehaviour mono, System.Collections.IEnumerator coroutine)
        {
            // The enumerator is wrapped in a JellyCoroutine before Unity receives it, so Unity
            // drives the wrapper and not the raw enumerator.
            return mono.StartCoroutine(new JellyCoroutine(coroutine));
        }

        public static Coroutine StartJellyCoroutine<T>(this MonoBehaviour mono, System.Collections.IEnumerator coroutine, out JellyCoroutine<T> jellyCoroutine)
        {
            // The wrapper is returned through the out parameter so the caller keeps a reference to
            // it while Unity runs it.
            jellyCoroutine = new JellyCoroutine<T>(coroutine);
            return mono.StartCoroutine(jellyCoroutine);
        }

        /// <summary>
        /// Sets the object's x position to the given float.
        /// </summary>
        /// <param name='transform'>
        /// Transform.
        /// </param>
        /// <param name='x'>
        /// The new X position.
        /// </param>
        public static void SetPositionX(this Transform transform, float x)
        {
            // Transform.position returns a Vector3 copy, so the world-space vector is rebuilt with
            // one axis replaced and then assigned back.
            Vector3 newPosition = new Vector3(x, transform.position.y, transform.position.z);
            transform.position = newPosition;
        }

        /// <summary>
        /// Sets the object's y position to the given float.
        /// </summary>
        /// <param name='transform'>
        /// Transform.
        /// </param>
        /// <param name='y'>
        /// The new Y position.
        /// </param>
        public static void SetPositionY(this Transform transform, float y)
        {
            Vector3 newPosition = new Vector3(transform.position.x, y, transform.position.z);
            transform.position = newPosition;
        }

        /// <summary>
        /// Sets the object's z position to the given float.
        /// </summary>
        /// <param name='transform'>
        /// Transform.
        /// </param>
        /// <param name='z'>
        /// The new Z position.
        /// </param>
        public static void SetPositionZ(this Transform transform, float z)
        {
            Vector3 newPosition = new Vector3(transform.position.x, transform.position.y, z);
            transform.position = newPosition;
        }

        public static T GetSafeComponent<T>(this GameObject obj) where T : MonoBehaviour
        {
            T component = obj.GetComponent<T>();
            if (component == null)
            {
                // Only a warning is logged. The method still returns null, so callers must check
                // the result.
                JellyLog.Log("Expected to find component of type {0} but found none", LogLevelType.Warn, typeof(T));
            }
            return component;
        }

        public static T[] RemoveObjectAtIndex<T>(this T[] array,int index)
        {
            // A new array one shorter is built and the source array is left unchanged. An empty
            // source makes the size -1, which throws OverflowException.
            T[] ret = new T[array.Length - 1];
            for(int i=0,j=0; i<ret.Length; i++,j++)
            {
                // Skipping one source slot drops the element at index. For [a,b,c,d] and index 1
                // this gives [a,c,d]. Any index outside 0..Length-2 is never reached, so the last
                // element is dropped instead.
                if(i==index)
                    j++;
                ret[i]=array[j];
            }
            
            return ret;
        }
    }
}
