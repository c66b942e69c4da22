// Stands in for the Unity engine API Animator, AudioSource, AudioClip, ParticleSystem, renderers, Material, Shader, Mesh, Camera, Canvas, CanvasGroup, Sprite and Texture (state only, no rendering or sound).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Component { internal virtual void Activated() { } }


	public partial class Animator : Behaviour
	{
		static readonly Dictionary<int, string> hashes = new Dictionary<int, string>();
		/// <summary>
		/// Any name is accepted and stored on first set, and an unset name reads as default,
		/// whereas Unity's Animator has only its controller's parameters and warns on other names.
		/// </summary>
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string lastTrigger { get; private set; }
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			int h = (int)~crc;
			hashes[h] = name;
			return h;
		}
		static string N(int id) => hashes.TryGetValue(id, out var n) ? n : id.ToString();
		T Get<T>(string name) => parameters.TryGetValue(name, out var v) && v is T t ? t : default;
		/// <summary>
		/// The trigger stays set here, whereas Unity clears a trigger once a transition consumes
		/// it, and this stub runs no states or transitions.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; lastTrigger = name; }
		public void SetTrigger(int id) => SetTrigger(N(id));
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetBool(int id, bool value) => SetBool(N(id), value);
		public bool GetBool(string name) => Get<bool>(name);
		public bool GetBool(int id) => GetBool(N(id));
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetFloat(int id, float value) => SetFloat(N(id), value);
		public float GetFloat(string name) => Get<float>(name);
		public float GetFloat(int id) => GetFloat(N(id));
		public void SetInteger(string name, int value) => parameters[name] = value;
		public void SetInteger(int id, int value) => SetInteger(N(id), value);
		public int GetInteger(string name) => Get<int>(name);
		public int GetInteger(int id) => GetInteger(N(id));
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
	}

	public partial class AudioSource : Behaviour
	{
		bool playing, paused;
		float startAt, pausedAt;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public float time { get => playing && !paused ? Mathf.Max(0, Time.time - startAt) : pausedAt; set { startAt = Time.time - value; pausedAt = value; } }
		public bool isPlaying => playing && !paused && Time.time >= startAt - 1e-5f && (loop || clip == null || clip.length <= 0 || (Time.time - startAt) * Mathf.Abs(pitch) < clip.length);
		internal override void Activated() { if (playOnAwake && clip != null && enabled) Play(); }
		public void Play() => PlayDelayed(0);
		public void PlayDelayed(float delay) { playing = true; paused = false; startAt = Time.time + delay; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) => oneShots.Add(clip);
		public void Stop() { playing = paused = false; pausedAt = 0; }
	}

	public partial class ParticleSystem : Component
	{
		[Serializable]
		public struct MinMaxCurve
		{
			[SerializeField] float m_ConstantMax;
		}
		float duration = 5;
		bool loop = true, playOnAwake = true;
		[NonSerialized] bool playing, paused;
		[NonSerialized] float playStart;
		/// <summary>
		/// Only Emit, Clear and Simulate change the count, and nothing spawns or dies over time as
		/// it does in Unity while the system plays.
		/// </summary>
		public int particleCount { get; private set; }
		public bool isPlaying => playing && !paused && (loop || Time.time - playStart < duration);
		internal override void Activated() { if (playOnAwake) Play(false); }
		IEnumerable<ParticleSystem> All(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		public void Play(bool withChildren = true) { foreach (var p in All(withChildren)) { if (!p.paused) p.playStart = Time.time; p.playing = true; p.paused = false; } }
		public void Stop(bool withChildren = true) { foreach (var p in All(withChildren)) p.playing = p.paused = false; }
		public void Clear(bool withChildren = true) { foreach (var p in All(withChildren)) p.particleCount = 0; }
		public void Emit(int count) => particleCount += count;
		public void Simulate(float t, bool withChildren = true, bool restart = true) { foreach (var p in All(withChildren)) { if (restart) p.particleCount = 0; p.playStart = Time.time - t; p.playing = p.paused = true; } }
	}

	public partial class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		Material[] m_Materials = new Material[0];
		[NonSerialized] bool instanced;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set { m_Materials = m_Materials.Length > 1 ? m_Materials.ToArray() : new Material[1]; m_Materials[0] = value; instanced = false; } }
		public Material material { get { Instance(); return sharedMaterial; } set => sharedMaterial = value; }
		void Instance()
		{
			if (instanced) return;
			m_Materials = m_Materials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
			instanced = true;
		}
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public Vector2 size { get; set; } = Vector2.one;
	}
	public class TrailRenderer : Renderer
	{
		public bool emitting { get; set; } = true;
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		public static int PropertyToID(string name) { if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1; return id; }
		/// <summary>
		/// A new shader is made for any name, so this never gives null, whereas Unity returns null
		/// when no shader of that name exists.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class MaterialPropertyBlock { }

	public class Material : Object
	{
		readonly Dictionary<int, object> values = new Dictionary<int, object>();
		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; name = source.name; foreach (var kv in source.values) values[kv.Key] = kv.Value; }
		T Get<T>(int id) => values.TryGetValue(id, out var v) && v is T t ? t : default;
		public Color color { get => HasProperty("_Color") ? GetColor("_Color") : Color.white; set => SetColor("_Color", value); }
		/// <summary>
		/// This is true only once a value has been set on this material, whereas Unity answers from
		/// the shader's properties.
		/// </summary>
		public bool HasProperty(string name) => values.ContainsKey(Shader.PropertyToID(name));
		public void SetColor(string name, Color value) => values[Shader.PropertyToID(name)] = value;
		public void SetColor(int id, Color value) => values[id] = value;
		public Color GetColor(string name) => Get<Color>(Shader.PropertyToID(name));
		public Color GetColor(int id) => Get<Color>(id);
		public void SetFloat(string name, float value) => values[Shader.PropertyToID(name)] = value;
		public void SetFloat(int id, float value) => values[id] = value;
		public float GetFloat(string name) => Get<float>(Shader.PropertyToID(name));
		public float GetFloat(int id) => Get<float>(id);
	}

	public class Mesh : Object { }
	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		/// <summary>
		/// The shared mesh itself is returned here, whereas Unity's getter gives the filter its own
		/// copy, so edits here also reach other users of that mesh.
		/// </summary>
		public Mesh mesh { get => sharedMesh ?? (sharedMesh = new Mesh()); set => sharedMesh = value; }
	}
	public class Texture : Object { }
	public class Texture2D : Texture { public Texture2D(int width, int height) { } }
	public class Sprite : Object { public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite(); }

	public partial class Camera : Behaviour
	{
		public static Camera main => Engine.builtins.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));
		public float fieldOfView { get; set; } = 60;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5;
		public float aspect => (float)Screen.width / Screen.height;

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = orthographic ? orthographicSize : l.z * Mathf.Tan(fieldOfView * .5f * Mathf.Deg2Rad);
			if (halfH == 0) return new Vector3(.5f, .5f, l.z);
			return new Vector3(l.x / (halfH * aspect) * .5f + .5f, l.y / halfH * .5f + .5f, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { var v = WorldToViewportPoint(position); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
	}

	public partial class Canvas : Behaviour { }
	public partial class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}
}
