// Stand-in for the Unity engine's UnityEngine.Camera: a camera's settings (nothing is drawn).
// Camera.main is the first enabled, active camera tagged "MainCamera", else the first such camera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Object found in FindObjectsOfType(typeof(Camera)))
                {
                    Camera camera = (Camera)found;
                    if (!camera.enabled)
                        continue;
                    if (camera.gameObject.tag == "MainCamera")
                        return camera;
                    if (first == null)
                        first = camera;
                }
                return first;
            }
        }

        public bool hdr { get; set; }

        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

        public Color backgroundColor { get; set; }

        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public RenderTexture targetTexture { get; set; }

        public float aspect { get; set; } = 16f / 9f;

        public float depth { get; set; }

        public float fieldOfView { get; set; } = 60f;

        public int cullingMask { get; set; } = -1;
    }
}
