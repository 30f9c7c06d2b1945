// Stand-in for Unity's Android bridge: the activity records each call, keeps the listener proxies, loads no ad and answers every load and payment with a failure.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal AndroidJavaObject()
        {
        }

        /// <summary>
        /// In this stub every call on a plain Java object throws NotSupportedException, unlike
        /// Unity, where Call runs the named Java method through JNI.
        /// </summary>
        public virtual void Call(string methodName, params object[] args)
        {
            throw new NotSupportedException("no Java object behind this stand-in answers " + methodName);
        }

        public virtual T Call<T>(string methodName, params object[] args)
        {
            throw new NotSupportedException("no Java object behind this stand-in answers " + methodName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        /// <summary>
        /// In this stub only UnityPlayer.currentActivity is answered, with the shared
        /// AndroidActivity, and any other class, field or type throws; in Unity, GetStatic reads
        /// whichever static Java field is named.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity"
                && typeof(T).IsAssignableFrom(typeof(AndroidActivity)))
            {
                return (T)(object)AndroidActivity.Current;
            }
            throw new NotSupportedException("the Android stand-in has no static " + className + "." + fieldName + " of type " + typeof(T).Name);
        }
    }

    public class AndroidJavaProxy
    {
        internal readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                throw new MissingMethodException(GetType().Name, methodName);
            }
            try
            {
                return method.Invoke(this, args) as AndroidJavaObject;
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    public sealed class AndroidCall
    {
        public readonly string Method;
        public readonly object[] Args;

        internal AndroidCall(string method, object[] args)
        {
            Method = method;
            Args = args;
        }

        public override string ToString()
        {
            string text = Method;
            for (int i = 0; i < Args.Length; i++)
            {
                text += (i == 0 ? " " : ", ") + Describe(Args[i]);
            }
            return text;
        }

        static string Describe(object arg)
        {
            if (arg == null)
            {
                return "null";
            }
            AndroidJavaProxy proxy = arg as AndroidJavaProxy;
            if (proxy != null)
            {
                return proxy.GetType().Name + "(" + proxy.javaInterface + ")";
            }
            return arg.ToString();
        }
    }

    public sealed class AndroidActivity : AndroidJavaObject
    {
        public static readonly AndroidActivity Current = new AndroidActivity();

        public readonly List<AndroidCall> Calls = new List<AndroidCall>();

        readonly Dictionary<string, AndroidJavaProxy> listeners = new Dictionary<string, AndroidJavaProxy>();

        AndroidActivity()
        {
        }

        internal void Reset()
        {
            Calls.Clear();
            listeners.Clear();
        }

        public void Deliver(string kind, string adtype, string eventName, string paramString)
        {
            AndroidJavaProxy proxy;
            if (!listeners.TryGetValue(kind, out proxy))
            {
                throw new InvalidOperationException("the activity holds no " + kind + " listener (Create" + kind + " was not called)");
            }
            Send(proxy, adtype, eventName, paramString);
        }

        public override void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
            if (methodName.StartsWith("Create", StringComparison.Ordinal))
            {
                AndroidJavaProxy proxy = args.Length > 0 ? args[0] as AndroidJavaProxy : null;
                if (proxy != null)
                {
                    listeners[methodName.Substring("Create".Length)] = proxy;
                }
            }
            else if (methodName == "LoadBanner" || methodName == "LoadInterstitial" || methodName == "LoadVideo" || methodName == "LoadFullVideo")
            {
                string kind = methodName.Substring("Load".Length);
                AnswerNextFrame(kind, kind, "FAILED", "no ad to load");
            }
            else if (methodName == "doPay")
            {
                AnswerNextFrame("Pay", "Pay", "Failed", "unpaid");
            }
        }

        public override T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            if (typeof(T) == typeof(bool) && methodName.StartsWith("Is", StringComparison.Ordinal) && methodName.EndsWith("Loaded", StringComparison.Ordinal))
            {
                return (T)(object)false;
            }
            throw new NotSupportedException("the activity stand-in has no " + methodName + " returning " + typeof(T).Name);
        }

        void Record(string methodName, object[] args)
        {
            AndroidCall call = new AndroidCall(methodName, args ?? new object[0]);
            Calls.Add(call);
            Debug.Log("[activity] " + call);
        }

        void AnswerNextFrame(string kind, string adtype, string eventName, string paramString)
        {
            AndroidJavaProxy proxy;
            if (!listeners.TryGetValue(kind, out proxy))
            {
                Debug.Log("[activity] no " + kind + " listener to answer " + eventName);
                return;
            }
            Engine.Post(() => Send(proxy, adtype, eventName, paramString));
        }

        static void Send(AndroidJavaProxy proxy, string adtype, string eventName, string paramString)
        {
            Debug.Log("[activity] -> " + proxy.GetType().Name + ".onEvent(" + adtype + ", " + eventName + ", " + paramString + ")");
            proxy.Invoke("onEvent", new object[] { adtype, eventName, paramString });
        }
    }
}
