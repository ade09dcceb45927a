// Stand-in for the engine's Java bridge (AndroidJavaClass/Object/Proxy) and the native app's host activity.
// UnityPlayer.currentActivity is the host activity: getIntent() gives its intent, whose getExtras() gives the
// extras only when the player runs as Android (StandIn.NativeApp.Android), else null; extras.getString("userData")
// answers StandIn.NativeApp.UserData. callJavaMethod("closeUnity") raises StandIn.NativeApp.Closed. Every other
// call is printed as `native: <method> <args>` and answers a default (a blank Java object for object results).
using System;
using System.Collections.Generic;
using StandIn;

namespace StandIn
{
    /// <summary>The native app around the player.</summary>
    public static class NativeApp
    {
        /// <summary>Started as Android: the launch intent carries the extras.</summary>
        public static bool Android;
        /// <summary>The intent extra "userData": the player data JSON.</summary>
        public static string UserData;
        /// <summary>The game handed control back (callJavaMethod("closeUnity")): the player quits.</summary>
        public static event Action Closed;

        static NativeApp() { Engine.Reset_ += () => { Android = false; UserData = null; Closed = null; }; }

        internal static void Close() { Closed?.Invoke(); }

        internal static void Print(string method, object[] args)
        {
            var parts = new List<string> { "native: " + method };
            foreach (var a in args ?? new object[0]) parts.Add(Describe(a));
            Engine.Print(string.Join(" ", parts));
        }

        static string Describe(object a)
        {
            if (a == null) return "null";
            if (a is string[] strings) return "[" + string.Join(", ", strings) + "]";
            if (a is byte[] bytes) return "<" + bytes.Length + " bytes>";
            if (a is UnityEngine.AndroidJavaObject o) return "<" + o.className + ">";
            if (a is UnityEngine.AndroidJavaProxy p) return "<" + p.javaInterface.className + ">";
            return a.ToString();
        }
    }
}

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const string Activity = "android.app.Activity", Intent = "android.content.Intent", Extras = "android.os.Bundle";
        internal readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            NativeApp.Print(methodName, args);
            if (methodName == "callJavaMethod" && args.Length > 0 && "closeUnity".Equals(args[0])) NativeApp.Close();
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (className == Activity && methodName == "getIntent") return (T)(object)new AndroidJavaObject(Intent);
            if (className == Intent && methodName == "getExtras")
                return NativeApp.Android ? (T)(object)new AndroidJavaObject(Extras) : default(T);
            if (className == Extras && methodName == "getString")
                return (T)(object)(args.Length > 0 && "userData".Equals(args[0]) ? NativeApp.UserData : null);
            NativeApp.Print(methodName, args);
            return Default<T>();
        }

        public void CallStatic(string methodName, params object[] args) { NativeApp.Print(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            NativeApp.Print(methodName, args);
            return Default<T>();
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject(Activity);
            NativeApp.Print("GetStatic", new object[] { fieldName });
            return Default<T>();
        }

        public void SetStatic<T>(string fieldName, T value) { NativeApp.Print("SetStatic", new object[] { fieldName, value }); }

        static T Default<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>A C# object standing for a Java interface; the stand-in never calls back into it.</summary>
    public class AndroidJavaProxy
    {
        public readonly AndroidJavaClass javaInterface;

        public AndroidJavaProxy(string javaInterface) { this.javaInterface = new AndroidJavaClass(javaInterface); }
    }
}

namespace UnityEngine.Android
{
    public struct Permission
    {
        public const string Camera = "android.permission.CAMERA";

        /// <summary>Printed; no permission is granted.</summary>
        public static bool HasUserAuthorizedPermission(string permission)
        {
            NativeApp.Print("HasUserAuthorizedPermission", new object[] { permission });
            return false;
        }

        public static void RequestUserPermission(string permission)
        {
            NativeApp.Print("RequestUserPermission", new object[] { permission });
        }
    }
}
