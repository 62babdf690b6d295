// Stand-in for the audio device (Unity's AudioSource): nothing is heard; a clip "plays" for its length, or
// for ever while looping, and muted sources stay silent.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        float endTime = -1f;

        public bool isPlaying { get { return clip != null && endTime >= 0f && (loop || Time.time < endTime); } }

        public void Play()
        {
            endTime = mute || clip == null ? -1f : Time.time + clip.length;
        }

        public void Stop()
        {
            endTime = -1f;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
        }
    }
}
