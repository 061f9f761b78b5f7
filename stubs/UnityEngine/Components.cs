// Stand-in for the Unity engine: renderers, sprites, texts, audio, animators and colliders; they keep state and draw nothing.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>A blank image that has a name.</summary>
    public class Sprite : Object
    {
        /// <summary>Stand-in convenience for building scenes in code: a blank sprite with that name.</summary>
        public Sprite(string name)
        {
            this.name = name;
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        /// <summary>A sprite over part of a texture, named after the texture.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite(texture == null ? "" : texture.name) { texture = texture, rect = rect, pivot = pivot };
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        [EngineState] Material ownMaterial;

        public bool enabled = true;
        public int sortingOrder;

        public Material material
        {
            get { return ownMaterial ?? (ownMaterial = new Material { name = name }); }
            set { ownMaterial = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    /// <summary>3D text; shown while the object's MeshRenderer (if any) is enabled.</summary>
    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    /// <summary>Plays nothing; isPlaying is true from Play until the end of that frame.</summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        int playFrame;

        public bool isPlaying
        {
            get { return playing && Engine.Frames <= playFrame; }
        }

        public void Play()
        {
            playing = true;
            playFrame = Engine.Frames;
        }
    }

    /// <summary>Animates nothing; remembers the last state played.</summary>
    public class Animator : Behaviour
    {
        /// <summary>The state last passed to Play (stand-in only).</summary>
        public string playedState { get; private set; }

        public void Play(string stateName)
        {
            playedState = stateName;
        }

        /// <summary>The state last played counts as the current state at once.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(playedState);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    public class Collider2D : Behaviour { }

    /// <summary>Makes an object tappable (see Engine.Tap).</summary>
    public class BoxCollider2D : Collider2D { }
}
