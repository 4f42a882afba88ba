// Stand-in for the Unity engine (UnityEngine): Camera (perspective projection on a portrait screen) and Screen.
namespace UnityEngine
{
    /// <summary>The device screen: 1080 x 1920 pixels, portrait, origin bottom left.</summary>
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    /// <summary>
    /// A perspective camera looking along its transform's forward. Screen points are pixels; their z
    /// is the distance in front of the camera along its forward axis.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled active camera tagged MainCamera, else the first active camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in Engine.Active<Camera>())
                {
                    if (c.enabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                    if (first == null)
                    {
                        first = c;
                    }
                }
                return first;
            }
        }

        // Camera-space direction through a screen point, with z = 1.
        private Vector3 LocalDirection(Vector3 screen)
        {
            float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float nx = screen.x / Screen.width * 2f - 1f;
            float ny = screen.y / Screen.height * 2f - 1f;
            return new Vector3(nx * tanHalf * aspect, ny * tanHalf, 1f);
        }

        /// <summary>A ray from the near plane through the screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 d = transform.rotation * LocalDirection(position);
            return new Ray(transform.position + d * nearClipPlane, d);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * (LocalDirection(position) * position.z);
        }
    }
}
