// Stand-in for the Unity engine's UnityEngine.AudioClip, AudioSource and AudioListener: what is
// set to play and whether it plays, kept as state; no sound is made.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        private bool m_Playing;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }

        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

        // As in Unity, a source without a clip doesn't play.
        public bool isPlaying { get { return m_Playing && clip != null; } }

        // As in Unity, a disabled source (or one on an inactive object) can't play.
        public void Play() { m_Playing = clip != null && isActiveAndEnabled; }

        public void Pause() { m_Playing = false; }
    }

    public class AudioListener : Behaviour
    {
        private static float s_Volume = 1f;

        public static float volume { get { return s_Volume; } set { s_Volume = Mathf.Clamp01(value); } }
    }
}
