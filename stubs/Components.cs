// Stand-in for Unity's engine services and components that the game's scripts call: Animator, AudioSource,
// AudioClip, MeshRenderer, ParticleSystem, Camera, Screen, Time, Random, PlayerPrefs, Debug, WaitForSeconds
// and HideInInspector. Nothing is drawn or heard: each keeps the state that the scripts and the host read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        T Get<T>(string name) => parameters.TryGetValue(name, out object v) ? (T)v : default;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => Get<int>(name);
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public AudioClip lastPlayed;

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
            isPlaying = true;
        }

        public void Stop() => isPlaying = false;
    }

    public class MeshRenderer : Behaviour
    {
    }

    // Plays from its creation for duration seconds, then stops by itself.
    public class ParticleSystem : Component
    {
        public float duration = 5;
        readonly float startTime = Time.time;
        bool stopped;

        public bool isStopped => stopped || Time.time >= startTime + duration;

        public void Stop() => stopped = true;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float h = MathF.Tan(fieldOfView * MathF.PI / 360);
            float x = (2 * pos.x / Screen.width - 1) * h * Screen.width / Screen.height;
            float y = (2 * pos.y / Screen.height - 1) * h;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    // Lines are drawn only in the editor's scene view, which does not exist here.
    public static class Debug
    {
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0, 1);
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

// Present only so that the scripts' using of it resolves.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}

// Stand-in for the Unity Standard Assets camera script that keeps the camera out of walls.
namespace UnityStandardAssets.Cameras
{
    public class ProtectCameraFromWallClip : UnityEngine.MonoBehaviour
    {
    }
}
