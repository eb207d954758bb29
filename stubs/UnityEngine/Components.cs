// Stand-in for the Unity engine's built-in components and assets: AudioSource (Play, Stop, isPlaying),
// Renderer and Material, Sprite, TextMesh, Collider, Collision, Rigidbody (velocity only: no physics
// engine runs; the host delivers a contact with SendMessage("OnCollisionEnter"/"OnTriggerEnter")).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; private set; }
    }

    public struct NetworkPlayer { }

    // Unity's legacy networking: only the connection list is read, and it is empty here.
    public static class Network
    {
        public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
    }
}
