// Stand-in for Unity's Application, Debug, Input, Camera, ScriptableObject, SceneManager and JsonUtility.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            // In this stub the path comes from an environment variable or from a folder under the
            // local application data, and it is created on every read; Unity instead gives a fixed
            // path for each platform.
            get
            {
                string path = Environment.GetEnvironmentVariable("BABLOOS_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BabloosVsZombies");
                }
                System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }

        public static bool isQuitting { get; internal set; }

        /// <summary>
        /// In this stub Quit only sets isQuitting and logs, and the program keeps running, unlike
        /// Unity's player, which closes.
        /// </summary>
        public static void Quit()
        {
            isQuitting = true;
            Debug.Log("Application.Quit");
        }
    }

    public static class Debug
    {
        public static event Action<string> logged;

        public static void Log(object message)
        {
            Write("" + message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Write("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: " + exception);
        }

        static void Write(string line)
        {
            Console.WriteLine(line);
            if (logged != null)
            {
                logged(line);
            }
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>();
        static HashSet<string> up = new HashSet<string>();
        static HashSet<string> pressed = new HashSet<string>();
        static HashSet<string> released = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void Press(string button)
        {
            held.Add(button);
            pressed.Add(button);
        }

        public static void Release(string button)
        {
            held.Remove(button);
            released.Add(button);
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        internal static void NewFrame()
        {
            down = pressed;
            up = released;
            pressed = new HashSet<string>();
            released = new HashSet<string>();
        }

        internal static void Clear()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            pressed.Clear();
            released.Clear();
            axes.Clear();
        }

        public static bool GetButton(string name)
        {
            return held.Contains(name);
        }

        public static bool GetButtonDown(string name)
        {
            return down.Contains(name);
        }

        public static bool GetButtonUp(string name)
        {
            return up.Contains(name);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key.ToString());
        }

        public static float GetAxis(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0f;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
            o.name = type.Name;
            return o;
        }
    }

    public static class JsonUtility
    {
        static JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new SerializedFieldsResolver() };

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }
    }

    class SerializedFieldsResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
    {
        protected override List<System.Reflection.MemberInfo> GetSerializableMembers(Type objectType)
        {
            return new List<System.Reflection.MemberInfo>(Object.SerializedFields(objectType));
        }

        protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
        {
            Newtonsoft.Json.Serialization.JsonProperty property = base.CreateProperty(member, memberSerialization);
            property.Readable = true;
            property.Writable = true;
            return property;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name
        {
            // Every Scene value in this stub reports whichever scene is active when it is read, so
            // a Scene kept from before a load later shows the new scene, unlike Unity, where a
            // Scene identifies one scene.
            get { return Engine.activeScene; }
        }

        public int buildIndex
        {
            get { return Engine.SceneIndex(Engine.activeScene); }
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene();
        }

        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName, null);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(Engine.SceneName(sceneBuildIndex));
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.RequestScene(Engine.SceneName(sceneBuildIndex), operation);
            return operation;
        }
    }
}
