// Stand-in for the Unity engine's built-in components and services that the scripts call:
// animation, audio, camera, coroutine waits, screenshots and the device's Java side. None renders,
// plays or calls Java; each keeps what it was told.
using System;
using System.IO;

namespace UnityEngine
{
    public class Animator : Component
    {
        /// <summary>
        /// The state last played.
        /// </summary>
        public string state = string.Empty;

        public void Play(string stateName, int layer = -1)
        {
            state = stateName;
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    /// <summary>
    /// Orthographic: orthographicSize is half the height of the view in world units.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// The camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unitsPerPixel, centre.y + (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
        }
    }

    public class WaitForEndOfFrame
    {
    }

    /// <summary>
    /// Counts unscaled time, so it runs while the game is paused.
    /// </summary>
    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    /// <summary>
    /// The renderer's part: a blank 1 x 1 image stands for the screenshot.
    /// </summary>
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename, int superSize)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC"));
        }
    }

    /// <summary>
    /// The device's Java side: there is no device here, so each call does nothing.
    /// </summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className)
        {
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
