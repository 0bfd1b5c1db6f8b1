// Plain stand-in for the Unity engine's renderer, camera, lights and audio device: nothing is
// drawn or heard; each keeps its values, and what was played is kept so that a run can show it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite
    {
        public string name;
    }

    public enum SpriteDrawMode
    {
        Simple,
        Tiled
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public SpriteDrawMode drawMode;
        public Vector2 size = new Vector2(1, 1);
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.All<Camera>().Find(c => c.enabled);
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
    }

    public class AudioClip
    {
        public string name;
        public float length;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Every clip played, with its volume.
        /// </summary>
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        public float volume = 1;
        private float endTime = -1;

        public bool isPlaying => Time.time < endTime;

        public void Play()
        {
            endTime = Time.time + clip.length;
            played.Add($"{clip.name} {volume:0.00}");
        }

        public void Stop()
        {
            endTime = -1;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            played.Add($"{oneShot.name} {volume * volumeScale:0.00}");
        }
    }
}
