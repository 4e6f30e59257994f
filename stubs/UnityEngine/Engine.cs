// Stand-in for the Unity engine (not the engine itself): input, camera, saved preferences,
// animator, bodies and colliders, sound, web requests and the UI, with only the members that the
// game's scripts and the example's host call. Nothing is drawn and no physics is simulated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Mouse button 0 and the touches of this frame, as the host sets them.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown;
        public static bool mouseHeld;
        public static bool mouseUp;
        public static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static void Clear()
        {
            mousePosition = default(Vector3);
            mouseDown = mouseHeld = mouseUp = false;
            touches.Clear();
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera on the object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject o in PlayerLoop.objects)
                {
                    Camera camera = o.tag == "MainCamera" && o.activeInHierarchy ? o.GetComponent<Camera>() : null;
                    if (camera != null)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>100 pixels to a world unit on a 1920x1080 screen centred on the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3((position.x - centre.x) * 100 + 960, (position.y - centre.y) * 100 + 540, position.z - centre.z);
        }
    }

    /// <summary>Kept in memory, and in a key=value text file when the host names one.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path != null && File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] pair = line.Split('=');
                    values[pair[0]] = int.Parse(pair[1]);
                }
            }
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file != null)
            {
                File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>Prints the address, as the device would open it.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("[open] " + url);
        }
    }

    /// <summary>
    /// Records the state it fades to. An event that the scene puts on a state is sent to the
    /// animator's object that many seconds into the state, as at that frame of the clip.
    /// </summary>
    public class Animator : Behaviour
    {
        public string state = "";
        float stateTime;
        bool eventSent;
        readonly Dictionary<string, (string method, float time)> events = new Dictionary<string, (string, float)>();

        public void AddEvent(string stateName, string method, float time)
        {
            events[stateName] = (method, time);
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            state = stateName;
            stateTime = 0;
            eventSent = false;
        }

        void Update()
        {
            stateTime += Time.deltaTime;
            if (!eventSent && events.TryGetValue(state, out var e) && stateTime >= e.time)
            {
                eventSent = true;
                gameObject.SendMessage(e.method);
            }
        }
    }

    public enum ForceMode2D { Force, Impulse }

    /// <summary>Records its velocity; the body is not moved.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public readonly GameObject gameObject;

        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>The speaker: Play prints the clip's name while the listener's volume is above 0.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            if (AudioListener.volume > 0)
            {
                Console.WriteLine("[sound] " + (clip is null ? "" : clip.name));
            }
        }
    }

    /// <summary>A real GET of the address; text is empty when it fails.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> request;

        public WWW(string url)
        {
            request = Task.Run(() => client.GetStringAsync(url));
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public string text
        {
            get { return request.IsCompletedSuccessfully ? request.Result : ""; }
        }
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
    }
}

namespace UnityEngine.EventSystems
{
}

namespace UnityEngine.SocialPlatforms
{
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
}

namespace UnityEngine.SocialPlatforms.Impl
{
}
