// Stand-in for FMOD's Unity integration: no sound is made; it records what was played and what
// is playing, by event path.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMODUnity {
    [AttributeUsage(AttributeTargets.Field)]
    public class EventRefAttribute : Attribute {
    }

    public static class RuntimeManager {
        public static readonly List<string> played = new List<string>();
        public static readonly List<string> playing = new List<string>();

        public static void PlayOneShot(string path, Vector3 position = default) => played.Add(path);

        public static FMOD.Studio.EventInstance CreateInstance(string path) => new FMOD.Studio.EventInstance(path);
    }
}

namespace FMOD.Studio {
    public enum STOP_MODE { ALLOWFADEOUT }

    public struct EventInstance {
        private readonly string path;

        internal EventInstance(string path) { this.path = path; }

        public void start() => FMODUnity.RuntimeManager.playing.Add(path);
        public void stop(STOP_MODE mode) => FMODUnity.RuntimeManager.playing.Remove(path);
        public void release() { }
    }
}
