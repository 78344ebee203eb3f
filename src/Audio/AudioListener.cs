/*
 * Keeps one FMOD event instance for the music and one for the ambience. FadeIn creates and starts
 * an instance from the event path, and the caller stores it; FadeOut stops that stored instance
 * and releases it.
 */
namespace UnityFramework.Audio {
    using UnityEngine;
    using FMODUnity;
    using FMOD.Studio;

    /// <summary>
    /// Plays the music and the ambience, one FMOD event each, fading them out on stop.
    /// </summary>
    public class AudioListener : MonoBehaviour, IAudioListener {
        private EventInstance music;
        private EventInstance ambience;

        public void FadeInMusic(string music) {
            this.music = FadeIn(music);
        }

        public void FadeOutMusic() {
            FadeOut(music);
        }

        public void FadeInAmbience(string ambience) {
            this.ambience = FadeIn(ambience);
        }

        public void FadeOutAmbience() {
            FadeOut(ambience);
        }

        private static EventInstance FadeIn(string path) {
            var instance = RuntimeManager.CreateInstance(path);
            instance.start();
            return instance;
        }

        private static void FadeOut(EventInstance instance) {
            // ALLOWFADEOUT lets the event play out its fade rather than cutting off, and release
            // frees the instance once it has stopped.
            instance.stop(STOP_MODE.ALLOWFADEOUT);
            instance.release();
        }
    }
}
