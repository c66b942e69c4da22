// Stands in for the Unity engine API Animator, AudioSource, AudioClip, ParticleSystem, renderers, Material, Shader, Mesh, Camera, Canvas, CanvasGroup, Sprite and Texture (state only, no rendering or sound).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Component { internal virtual void Activated() { } }

	public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips { get; set; } = new AnimationClip[0]; }
	public class AnimatorOverrideController : RuntimeAnimatorController { public RuntimeAnimatorController runtimeAnimatorController { get; set; } }
	public class AnimationClip : Object { public float length { get; set; } = 1; }
	public class Avatar : Object { }

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }
		public int shortNameHash => Animator.StringToHash(state ?? "");
		public bool IsName(string name) => state == name;
	}

	public partial class Animator : Behaviour
	{
		static readonly Dictionary<int, string> hashes = new Dictionary<int, string>();
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public Avatar avatar { get; set; }
		public float speed { get; set; } = 1;
		public bool applyRootMotion { get; set; }
		public string lastTrigger { get; private set; }
		public string currentState { get; private set; }
		float stateTime;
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
		public void SetTrigger(string name) { parameters[name] = true; lastTrigger = name; }
		public void SetTrigger(int id) => SetTrigger(N(id));
		public void ResetTrigger(string name) { parameters[name] = false; if (lastTrigger == name) lastTrigger = null; }
		public void ResetTrigger(int id) => ResetTrigger(N(id));
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetBool(int id, bool value) => SetBool(N(id), value);
		public bool GetBool(string name) => Get<bool>(name);
		public bool GetBool(int id) => GetBool(N(id));
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetFloat(int id, float value) => SetFloat(N(id), value);
		public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
		public float GetFloat(string name) => Get<float>(name);
		public float GetFloat(int id) => GetFloat(N(id));
		public void SetInteger(string name, int value) => parameters[name] = value;
		public void SetInteger(int id, int value) => SetInteger(N(id), value);
		public int GetInteger(string name) => Get<int>(name);
		public int GetInteger(int id) => GetInteger(N(id));
		public bool IsTrigger(string name) => Get<bool>(name);
		public void Play(string stateName, int layer = -1, float normalizedTime = 0) { currentState = stateName; stateTime = Time.time; }
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0) => Play(N(stateNameHash), layer, normalizedTime);
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = 0) => Play(stateName);
		public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = 0) => Play(stateHashName);
		public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0) => Play(stateName);
		public void Rebind() { parameters.Clear(); lastTrigger = null; currentState = null; }
		public void Update(float deltaTime) { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = currentState, length = 1, normalizedTime = (Time.time - stateTime) * speed };
		public void SetLayerWeight(int layerIndex, float weight) { }
		public float GetLayerWeight(int layerIndex) => 1;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public int channels { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
	}

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public float time { get => playing ? Mathf.Max(0, Time.time - startAt) : pausedAt; set { startAt = Time.time - value; pausedAt = value; } }
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		bool playing, paused;
		float startAt, pausedAt;
		public bool isPlaying => playing && !paused && Time.time >= startAt - 1e-5f && (loop || clip == null || clip.length <= 0 || (Time.time - startAt) * Mathf.Abs(pitch) < clip.length);
		internal override void Activated() { if (playOnAwake && clip != null && enabled) Play(); }
		public void Play() => PlayDelayed(0);
		public void PlayDelayed(float delay) { playing = true; paused = false; startAt = Time.time + delay; }
		public void PlayScheduled(double time) => Play();
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) => oneShots.Add(clip);
		public void Stop() { playing = paused = false; pausedAt = 0; }
		public void Pause() { if (playing) { pausedAt = time; paused = true; } }
		public void UnPause() { if (paused) { paused = false; startAt = Time.time - pausedAt; } }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { }
	}
	public class AudioListener : Behaviour { public static float volume { get; set; } = 1; public static bool pause { get; set; } }

	public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
	public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }
	public enum ParticleSystemGradientMode { Color, Gradient, TwoColors, TwoGradients, RandomColor }
	public enum ParticleSystemSimulationSpace { Local, World, Custom }

	public partial class ParticleSystem : Component
	{
		[Serializable]
		public struct MinMaxCurve
		{
			[SerializeField] ParticleSystemCurveMode m_Mode;
			[SerializeField] float m_ConstantMin, m_ConstantMax, m_CurveMultiplier;
			[SerializeField] AnimationCurve m_CurveMin, m_CurveMax;
			public MinMaxCurve(float constant) : this() { m_Mode = ParticleSystemCurveMode.Constant; m_ConstantMax = m_ConstantMin = constant; m_CurveMultiplier = 1; }
			public MinMaxCurve(float min, float max) : this() { m_Mode = ParticleSystemCurveMode.TwoConstants; m_ConstantMin = min; m_ConstantMax = max; m_CurveMultiplier = 1; }
			public MinMaxCurve(float multiplier, AnimationCurve curve) : this() { m_Mode = ParticleSystemCurveMode.Curve; m_CurveMultiplier = multiplier; m_CurveMax = curve; }
			public MinMaxCurve(float multiplier, AnimationCurve min, AnimationCurve max) : this() { m_Mode = ParticleSystemCurveMode.TwoCurves; m_CurveMultiplier = multiplier; m_CurveMin = min; m_CurveMax = max; }
			public ParticleSystemCurveMode mode { get => m_Mode; set => m_Mode = value; }
			public float constant { get => m_ConstantMax; set => m_ConstantMax = value; }
			public float constantMin { get => m_ConstantMin; set => m_ConstantMin = value; }
			public float constantMax { get => m_ConstantMax; set => m_ConstantMax = value; }
			public float curveMultiplier { get => m_CurveMultiplier; set => m_CurveMultiplier = value; }
			public AnimationCurve curve { get => m_CurveMax; set => m_CurveMax = value; }
			public AnimationCurve curveMin { get => m_CurveMin; set => m_CurveMin = value; }
			public AnimationCurve curveMax { get => m_CurveMax; set => m_CurveMax = value; }
			public float Evaluate(float time) => Evaluate(time, 1);
			public float Evaluate(float time, float lerpFactor)
			{
				switch (m_Mode)
				{
					case ParticleSystemCurveMode.Constant: return m_ConstantMax;
					case ParticleSystemCurveMode.TwoConstants: return Mathf.Lerp(m_ConstantMin, m_ConstantMax, lerpFactor);
					case ParticleSystemCurveMode.Curve: return (m_CurveMax?.Evaluate(time) ?? 0) * m_CurveMultiplier;
					default: return Mathf.Lerp(m_CurveMin?.Evaluate(time) ?? 0, m_CurveMax?.Evaluate(time) ?? 0, lerpFactor) * m_CurveMultiplier;
				}
			}
			public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
		}
		[Serializable]
		public struct MinMaxGradient
		{
			[SerializeField] Color m_ColorMin, m_ColorMax;
			public MinMaxGradient(Color color) { m_ColorMin = m_ColorMax = color; }
			public MinMaxGradient(Color min, Color max) { m_ColorMin = min; m_ColorMax = max; }
			public Color color { get => m_ColorMax; set => m_ColorMax = value; }
			public Color colorMin { get => m_ColorMin; set => m_ColorMin = value; }
			public Color colorMax { get => m_ColorMax; set => m_ColorMax = value; }
			public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
		}
		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public float duration { get => ps.duration; set => ps.duration = value; }
			public bool loop { get => ps.loop; set => ps.loop = value; }
			public bool playOnAwake { get => ps.playOnAwake; set => ps.playOnAwake = value; }
			public MinMaxCurve startLifetime { get => ps.startLifetime; set => ps.startLifetime = value; }
			public MinMaxCurve startSpeed { get => ps.startSpeed; set => ps.startSpeed = value; }
			public MinMaxCurve startSize { get => ps.startSize; set => ps.startSize = value; }
			public MinMaxCurve startDelay { get => ps.startDelay; set => ps.startDelay = value; }
			public MinMaxCurve startRotation { get => ps.startRotation; set => ps.startRotation = value; }
			public MinMaxGradient startColor { get => ps.startColor; set => ps.startColor = value; }
			public float simulationSpeed { get => ps.simulationSpeed; set => ps.simulationSpeed = value; }
			public int maxParticles { get => ps.maxParticles; set => ps.maxParticles = value; }
			public ParticleSystemSimulationSpace simulationSpace { get => ps.simulationSpace; set => ps.simulationSpace = value; }
		}
		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
			public bool enabled { get => ps.emissionEnabled; set => ps.emissionEnabled = value; }
			public MinMaxCurve rateOverTime { get => ps.rateOverTime; set => ps.rateOverTime = value; }
			public MinMaxCurve rateOverDistance { get => ps.rateOverDistance; set => ps.rateOverDistance = value; }
		}
		float duration = 5, simulationSpeed = 1;
		bool loop = true, playOnAwake = true, emissionEnabled = true;
		int maxParticles = 1000;
		ParticleSystemSimulationSpace simulationSpace;
		MinMaxCurve startLifetime = 5, startSpeed = 5, startSize = 1, startDelay = 0, startRotation = 0, rateOverTime = 10, rateOverDistance = 0;
		MinMaxGradient startColor = Color.white;
		[NonSerialized] bool playing, paused;
		[NonSerialized] float playStart;
		public MainModule main => new MainModule(this);
		public EmissionModule emission => new EmissionModule(this);
		public int particleCount { get; private set; }
		public float time => playing ? Time.time - playStart : 0;
		public bool isPlaying => playing && !paused && (loop || Time.time - playStart < duration + startLifetime.constantMax);
		public bool isEmitting => isPlaying && (loop || Time.time - playStart < duration);
		public bool isPaused => paused;
		public bool isStopped => !isPlaying && !paused;
		internal override void Activated() { if (playOnAwake) Play(false); }
		IEnumerable<ParticleSystem> All(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		public void Play(bool withChildren = true) { foreach (var p in All(withChildren)) { if (!p.playing || !p.paused) p.playStart = Time.time; p.playing = true; p.paused = false; } }
		public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting) { foreach (var p in All(withChildren)) { p.playing = p.paused = false; if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) p.particleCount = 0; } }
		public void Pause(bool withChildren = true) { foreach (var p in All(withChildren)) if (p.playing) p.paused = true; }
		public void Clear(bool withChildren = true) { foreach (var p in All(withChildren)) p.particleCount = 0; }
		public void Emit(int count) => particleCount = Math.Min(maxParticles, particleCount + count);
		public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true)
		{
			foreach (var p in All(withChildren)) { if (restart) p.particleCount = 0; p.playStart = Time.time - t; p.playing = true; p.paused = true; }
		}
		public bool IsAlive(bool withChildren = true) => All(withChildren).Any(p => p.isPlaying || p.particleCount > 0 && p.paused);
	}

	public partial class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		Material[] m_Materials = new Material[0];
		[NonSerialized] bool instanced;
		[NonSerialized] MaterialPropertyBlock block;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isVisible => m_Enabled && gameObject.activeInHierarchy;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
		public bool receiveShadows { get; set; } = true;
		public Bounds bounds => new Bounds(transform.position, lossyAbs);
		Vector3 lossyAbs { get { var s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
		public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set { m_Materials = m_Materials.Length > 1 ? m_Materials.ToArray() : new Material[1]; m_Materials[0] = value; instanced = false; } }
		public Material[] sharedMaterials { get => m_Materials.ToArray(); set { m_Materials = value?.ToArray() ?? new Material[0]; instanced = false; } }
		public Material material { get { Instance(); return sharedMaterial; } set => sharedMaterial = value; }
		public Material[] materials { get { Instance(); return sharedMaterials; } set => sharedMaterials = value; }
		void Instance()
		{
			if (instanced) return;
			m_Materials = m_Materials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
			instanced = true;
		}
		public void SetPropertyBlock(MaterialPropertyBlock properties) { block = new MaterialPropertyBlock(); if (properties != null) block.CopyFrom(properties); }
		public void GetPropertyBlock(MaterialPropertyBlock dest) { dest.Clear(); if (block != null) dest.CopyFrom(block); }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public Vector2 size { get; set; } = Vector2.one;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}
	public class TrailRenderer : Renderer
	{
		public bool emitting { get; set; } = true;
		public float time { get; set; } = 5;
		public void Clear() { }
	}
	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];
		public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
		public bool useWorldSpace { get; set; } = true;
		public void SetPosition(int index, Vector3 position) => points[index] = position;
		public Vector3 GetPosition(int index) => points[index];
		public void SetPositions(Vector3[] positions) => points = positions.ToArray();
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		public static int PropertyToID(string name) { if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1; return id; }
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class MaterialPropertyBlock
	{
		internal readonly Dictionary<int, object> values = new Dictionary<int, object>();
		public bool isEmpty => values.Count == 0;
		public void Clear() => values.Clear();
		internal void CopyFrom(MaterialPropertyBlock o) { foreach (var kv in o.values) values[kv.Key] = kv.Value; }
		T Get<T>(int id) => values.TryGetValue(id, out var v) && v is T t ? t : default;
		public void SetColor(string name, Color value) => values[Shader.PropertyToID(name)] = value;
		public void SetColor(int id, Color value) => values[id] = value;
		public Color GetColor(string name) => Get<Color>(Shader.PropertyToID(name));
		public Color GetColor(int id) => Get<Color>(id);
		public void SetFloat(string name, float value) => values[Shader.PropertyToID(name)] = value;
		public void SetFloat(int id, float value) => values[id] = value;
		public float GetFloat(string name) => Get<float>(Shader.PropertyToID(name));
		public float GetFloat(int id) => Get<float>(id);
		public void SetTexture(string name, Texture value) => values[Shader.PropertyToID(name)] = value;
		public void SetTexture(int id, Texture value) => values[id] = value;
		public void SetVector(string name, Vector4 value) => values[Shader.PropertyToID(name)] = value;
		public void SetVector(int id, Vector4 value) => values[id] = value;
	}

	public class Material : Object
	{
		readonly Dictionary<int, object> values = new Dictionary<int, object>();
		readonly HashSet<string> keywords = new HashSet<string>();
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader; renderQueue = source.renderQueue; name = source.name;
			foreach (var kv in source.values) values[kv.Key] = kv.Value;
			keywords.UnionWith(source.keywords);
		}
		T Get<T>(int id) => values.TryGetValue(id, out var v) && v is T t ? t : default;
		public Color color { get => HasProperty("_Color") ? GetColor("_Color") : Color.white; set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public bool HasProperty(string name) => values.ContainsKey(Shader.PropertyToID(name));
		public bool HasProperty(int id) => values.ContainsKey(id);
		public void SetColor(string name, Color value) => values[Shader.PropertyToID(name)] = value;
		public void SetColor(int id, Color value) => values[id] = value;
		public Color GetColor(string name) => Get<Color>(Shader.PropertyToID(name));
		public Color GetColor(int id) => Get<Color>(id);
		public void SetFloat(string name, float value) => values[Shader.PropertyToID(name)] = value;
		public void SetFloat(int id, float value) => values[id] = value;
		public float GetFloat(string name) => Get<float>(Shader.PropertyToID(name));
		public float GetFloat(int id) => Get<float>(id);
		public void SetInt(string name, int value) => SetFloat(name, value);
		public int GetInt(string name) => (int)GetFloat(name);
		public void SetVector(string name, Vector4 value) => values[Shader.PropertyToID(name)] = value;
		public Vector4 GetVector(string name) => Get<Vector4>(Shader.PropertyToID(name));
		public void SetTexture(string name, Texture value) => values[Shader.PropertyToID(name)] = value;
		public void SetTexture(int id, Texture value) => values[id] = value;
		public Texture GetTexture(string name) => Get<Texture>(Shader.PropertyToID(name));
		public Texture GetTexture(int id) => Get<Texture>(id);
		public void EnableKeyword(string keyword) => keywords.Add(keyword);
		public void DisableKeyword(string keyword) => keywords.Remove(keyword);
		public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		public Vector3[] vertices { get => m_Vertices.ToArray(); set { m_Vertices = value?.ToArray() ?? new Vector3[0]; RecalculateBounds(); } }
		public int[] triangles { get; set; } = new int[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int vertexCount => m_Vertices.Length;
		public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
		public bool isReadable => true;
		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { bounds = new Bounds(); return; }
			var b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (var v in m_Vertices) b.Encapsulate(v);
			bounds = b;
		}
		public void RecalculateNormals() { }
		public void Clear() { m_Vertices = new Vector3[0]; triangles = new int[0]; bounds = new Bounds(); }
	}
	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		public Mesh mesh { get => sharedMesh ?? (sharedMesh = new Mesh()); set => sharedMesh = value; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }
		public static Texture2D whiteTexture => new Texture2D(4, 4);
		public void Apply() { }
	}
	public class RenderTexture : Texture { public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; } }

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100;
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
			=> new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public partial class Camera : Behaviour
	{
		public static Camera main => Engine.builtins.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));
		public static Camera current => main;
		public static Camera[] allCameras => Engine.builtins.OfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray();
		public float fieldOfView { get; set; } = 60;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5;
		public float nearClipPlane { get; set; } = .3f;
		public float farClipPlane { get; set; } = 1000;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(.19f, .3f, .47f, 0);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public RenderTexture targetTexture { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public float aspect => (float)pixelWidth / pixelHeight;

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = orthographic ? orthographicSize : l.z * Mathf.Tan(fieldOfView * .5f * Mathf.Deg2Rad);
			if (halfH == 0) return new Vector3(.5f, .5f, l.z);
			return new Vector3(l.x / (halfH * aspect) * .5f + .5f, l.y / halfH * .5f + .5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			float halfH = orthographic ? orthographicSize : p.z * Mathf.Tan(fieldOfView * .5f * Mathf.Deg2Rad);
			var l = new Vector3((p.x - .5f) * 2 * halfH * aspect, (p.y - .5f) * 2 * halfH, p.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { var v = WorldToViewportPoint(position); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z);
		public Vector3 ViewportToScreenPoint(Vector3 p) => new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z);
		public Ray ViewportPointToRay(Vector3 p)
		{
			var a = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			var b = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1));
			return new Ray(a, b - a);
		}
		public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(ScreenToViewportPoint(p));
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public partial class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public int sortingOrder { get; set; }
		public bool overrideSorting { get; set; }
		public float scaleFactor { get; set; } = 1;
		public float planeDistance { get; set; } = 100;
		public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
		public Canvas rootCanvas { get { var c = this; for (var t = transform.parent; t != null; t = t.parent) { var p = t.GetComponent<Canvas>(); if (p != null) c = p; } return c; } }
		public static void ForceUpdateCanvases() { }
	}
	public partial class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
