// Stand-in for the Unity engine: sound sources that keep what they play, and particle systems that play for a
// duration or loop. There is no sound or particle data: clips are named blanks.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public sealed class AudioSource : Behaviour
    {
        /// <summary>Every one-shot sound played, for the host to show.</summary>
        public static readonly List<(AudioClip clip, float volume)> oneShots = new List<(AudioClip, float)>();
        public float volume = 1;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add((clip, volumeScale));
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public sealed class ParticleSystem : Component
    {
        public float duration = 1;
        public bool loop;
        double startTime;
        bool stopped;

        /// <summary>Plays from the moment its object is woken in a scene, in scaled time.</summary>
        public bool isPlaying => !stopped && (loop || Engine.time - startTime < duration);
        public bool IsAlive(bool withChildren) => isPlaying;
        public void Stop(bool withChildren) => stopped = true;

        internal override void Wake()
        {
            startTime = Engine.time;
            stopped = false;
        }
    }
}
