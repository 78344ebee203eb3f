namespace UnityFramework.Audio {
    using UnityEngine.EventSystems;

    /// <summary>
    /// Fades the music and ambience in and out.
    /// </summary>
    public interface IAudioListener : IEventSystemHandler {
        void FadeInMusic(string music);
        void FadeOutMusic();
        void FadeInAmbience(string ambience);
        void FadeOutAmbience();
    }
}
