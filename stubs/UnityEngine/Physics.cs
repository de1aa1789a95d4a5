// Stand-in for the Unity engine's 2D physics and rendering components (not the engine's code). Nothing is
// simulated: the host reports contacts through Engine.ReportContact.
namespace UnityEngine
{
    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only flips isPlaying, which stays true until Stop, though a finished Unity system stops
        /// by itself.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
    }

    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }
    }

    public class WheelJoint2D : Behaviour
    {
        public JointMotor2D motor { get; set; }
    }

    public class SpringJoint2D : Behaviour
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }
}
