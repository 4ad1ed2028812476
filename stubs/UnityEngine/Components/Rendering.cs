// Stands in for the Unity engine: renderers, meshes, sprites, textures and materials (they hold state, nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    // A sprite always cuts its image from a texture: a blank sprite comes with a blank texture.
    public class Sprite : Object
    {
        private Sprite()
        {
            this.texture = new Texture2D();
        }

        public Texture2D texture { get; }
    }

    public class Mesh : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

        public Material(Material source)
        {
            this.name = source.name;
            this.textures = new Dictionary<string, Texture>(source.textures);
            this.textureOffsets = new Dictionary<string, Vector2>(source.textureOffsets);
        }

        private Material()
        {
        }

        public void SetTexture(string name, Texture value) => this.textures[name] = value;
        public void SetTextureOffset(string name, Vector2 value) => this.textureOffsets[name] = value;
    }

    public class Renderer : Component
    {
        [SerializeField] private Material sharedMaterial;
        private bool instanced;

        public int sortingOrder { get; set; }

        // Nothing is drawn, so a renderer covers only its own position.
        public Bounds bounds => new Bounds(this.transform.position, Vector3.zero);

        // Reading it gives the renderer its own copy of the shared material, as in Unity.
        public Material material
        {
            get
            {
                if (!this.instanced && this.sharedMaterial != null)
                {
                    this.sharedMaterial = new Material(this.sharedMaterial) { name = this.sharedMaterial.name + " (Instance)" };
                    this.instanced = true;
                }
                return this.sharedMaterial;
            }
            set
            {
                this.sharedMaterial = value;
                this.instanced = false;
            }
        }

        public Material[] materials => this.material == null ? new Material[0] : new[] { this.material };
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite spriteValue;

        public Sprite sprite { get => this.spriteValue; set => this.spriteValue = value; }
    }

    public class ParticleSystemRenderer : Renderer
    {
        [SerializeField] private Material trailMaterialValue;

        public Material trailMaterial { get => this.trailMaterialValue; set => this.trailMaterialValue = value; }
    }

    public class MeshFilter : Component
    {
        [SerializeField] private Mesh mesh;

        public Mesh sharedMesh { get => this.mesh; set => this.mesh = value; }
    }

    // Holds whether it plays; a play lasts the system's duration (Unity's default of 5 seconds).
    public class ParticleSystem : Component
    {
        [SerializeField] private float duration = 5f;
        private bool playing;
        private float startTime;

        public bool isPlaying => this.playing && Time.time - this.startTime < this.duration;

        public void Play()
        {
            this.playing = true;
            this.startTime = Time.time;
        }

        public void Emit(int count)
        {
        }
    }
}
