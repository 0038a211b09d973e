// Stand-in for the engine: the plain components that the scripts use. Nothing is drawn or heard;
// each keeps the state that the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// mass 1; forces added since the last physics step change the velocity
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		internal Vector3 force;

		public void AddRelativeForce(Vector3 relativeForce)
		{
			force = force + transform.rotation * relativeForce;
		}
	}

	// a sphere of this radius, or a world-aligned box of this size when size is set
	public class Collider : Component
	{
		public float radius;
		public Vector3 size;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;

		public Material sharedMaterial
		{
			get { return material; }
			set { material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Vector2 GetTextureOffset(string name)
		{
			return offsets.GetValueOrDefault(name);
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			offsets[name] = value;
		}
	}

	public class AudioSource : Component
	{
		public bool playOnAwake = true;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class RectTransform : Component
	{
		public Vector2 anchoredPosition;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		string value = "";

		// told each time a text changes
		public static event Action<Text> changed;

		public string text
		{
			get { return value; }
			set
			{
				if (this.value != value)
				{
					this.value = value;
					changed?.Invoke(this);
				}
			}
		}
	}
}
