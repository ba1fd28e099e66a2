// Stand-in for the Unity engine's rendering, text, sound and asset classes. Nothing is drawn: the state the
// scripts set stays for the host to read, and the speaker prints a line for each sound it starts or stops.
using System;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		internal Material Copy() => new Material { name = name, mainTexture = mainTexture, color = color };
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>The renderer's own size, set by the host; its bounds are centred on its object.</summary>
		public Vector3 size = Vector3.one;
		public Material[] sharedMaterials = { new Material() };
		bool ownMaterials;

		/// <summary>As in the engine, the first use makes this renderer's own copies of its materials.</summary>
		public Material[] materials
		{
			get
			{
				if (!ownMaterials)
				{
					sharedMaterials = Array.ConvertAll(sharedMaterials, m => m?.Copy());
					ownMaterials = true;
				}
				return sharedMaterials;
			}
		}
		public Material material => materials[0];
		public Bounds bounds => new Bounds(transform.position, size);
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleEmitter : Behaviour { }
	public class Terrain : Behaviour { }

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("sound: " + clip?.name);
		}

		public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("sound: " + oneShot?.name);

		public void Stop()
		{
			isPlaying = false;
			Console.WriteLine("sound stopped");
		}

		public void Pause()
		{
			isPlaying = false;
			Console.WriteLine("sound paused");
		}
	}
}
