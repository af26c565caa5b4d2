// Plain stand-in for Unity's rendering and audio holders (Camera, AudioSource, renderers, sprites): they hold values and print sounds.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Debug.Log("Sound: " + clip.name);
	}

	public class Animator : Behaviour
	{
	}

	public class Material : Object
	{
	}

	public class SkinnedMeshRenderer : Component
	{
		private Material[] shared = new Material[0];
		public Material[] materials { get => (Material[])shared.Clone(); set => shared = (Material[])value.Clone(); }
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text;
	}
}
