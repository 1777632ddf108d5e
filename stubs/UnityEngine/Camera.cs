// Stand-in for the Unity engine's UnityEngine.Camera: a camera's settings (nothing is drawn).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool hdr { get; set; }

        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

        public Color backgroundColor { get; set; }

        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public RenderTexture targetTexture { get; set; }

        /// <summary>
        /// A fixed 16:9 until set, whereas Unity computes it from the screen's or target texture's
        /// size.
        /// </summary>
        public float aspect { get; set; } = 16f / 9f;

        public float depth { get; set; }

        public float fieldOfView { get; set; } = 60f;

        public int cullingMask { get; set; } = -1;
    }
}
