/*
 * Checks saved-progress helpers, number formatting, timed helpers, audio, haptics, setting
 * toggles, camera zoom and small scene components. Set and Get reach private and static fields by
 * reflection. Inactive returns a deactivated object so a component can be configured before its
 * activation callbacks run. Each test builds its own objects, advances time with Engine.Step or
 * Engine.RunFor, and then asserts on PlayerPrefs, transforms and audio state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class ProgressSettingsTests : EngineTest
{
	/// <summary>
	/// Sets the first matching field found from the runtime type upward and returns the target so
	/// calls can be chained. It throws MissingFieldException if no level declares the field.
	/// </summary>
	internal static T Set<T>(T target, string field, object value)
	{
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) { f.SetValue(target, value); return target; }
		}
		throw new System.MissingFieldException(field);
	}

	/// <summary>
	/// Looks only at the runtime type itself and only at non-public fields. A public or inherited
	/// field is not found, and GetValue is then called on null.
	/// </summary>
	internal static T Get<T>(object target, string field) =>
		(T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).GetValue(target);

	internal static GameObject Inactive(string name = "go")
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// playOnAwake is false so a source plays only when the code under test starts it.
	/// </summary>
	static AudioSource Source(Transform parent)
	{
		var go = new GameObject("as");
		go.transform.SetParent(parent);
		var s = go.AddComponent<AudioSource>();
		s.playOnAwake = false;
		return s;
	}

	[Fact]
	public void SavedProgress()
	{
		var updates = new List<NPCType>();
		System.Action<NPCType> onUpdate = updates.Add;
		EventsController.OnBarrackUpdateEvent += onUpdate;
		PPController.AddCoin(50);
		// AddCoin(50) giving 200 means the starting balance is 150.
		Assert.Equal(200, PPController.GetItem(PPKeys.Coin));
		PPController.AddCoin(-201);
		// The balance may go to -1. A further AddCoin(-1) then leaves it at -1.
		Assert.Equal(-1, PPController.GetItem(PPKeys.Coin));
		PPController.AddCoin(-1);
		Assert.Equal(-1, PPController.GetItem(PPKeys.Coin));

		PPController.AddItem(PPKeys.DamageLevel, 3);
		PPController.RemoveItem(PPKeys.DamageLevel, 5);
		PPController.SetItem(PPKeys.ArmorLevel, 4);
		PPController.RemoveItem(PPKeys.ArmorLevel, 1);
		// Damage 3 minus 5 stops at 0, and armor 4 minus 1 gives 3.
		Assert.Equal((0, 3), (PPController.GetItem(PPKeys.DamageLevel), PPController.GetItem(PPKeys.ArmorLevel)));

		PPController.AddSoldierCount(NPCType.Archer, 2);
		PPController.SetEliteSoldierCount(NPCType.Archer, 5);
		PPController.AddEliteSoldierCount(NPCType.Archer);
		// The elite count 5 plus 1 gives 6, and 2 regular plus 6 elite gives 8. Each of the three
		// calls raised an Archer update.
		Assert.Equal((2, 6, 8), (PPController.GetSoldierCount(NPCType.Archer), PPController.GetEliteSoldierCount(NPCType.Archer), PPController.GetBothSoldierCount(NPCType.Archer)));
		Assert.Equal(new[] { NPCType.Archer, NPCType.Archer, NPCType.Archer }, updates);
		EventsController.OnBarrackUpdateEvent -= onUpdate;

		PPController.RemovePlayer();
		PPController.RemoveNPC();
		PPController.RemoveNPC();
		PPController.SetBaseCompleteCount(3);
		Assert.Equal((1, 2, 3), (PPController.GetItem(PPKeys.PlayerDiedCount), PPController.GetItem(PPKeys.NpcDiedCount), PPController.GetCompleteBaseCount()));
	}

	[Fact]
	public void RockDepositTellsTheCurrentBaseAndUseRockSpendsIt()
	{
		var go = Inactive("base");
		var b = go.AddComponent<BaseController>();
		go.SetActive(true);
		BaseController.instance = b;
		PPController.SetBaseCompleteCount(3);
		PPController.BulkDepositRock(12);
		// Depositing 12 with 3 completed bases shows 9 bricks used on the current base.
		Assert.Equal((12, 9), (PPController.GetRockCount(), b.brickUsed));
		PPController.SetItem(PPKeys.Rock, 5);
		PPController.UseRock(2);
		Assert.Equal(10, PPController.GetRockCount());
		// UseRock(2) lowers the rock count from 12 to 10 and the Rock item from 5 to 3.
		Assert.Equal(3, PPController.GetItem(PPKeys.Rock));
		PPController.SetItem(PPKeys.CollectedRockCount, 0);
		PPController.UseRock(1);
		// With the collected count at 0, using one more leaves the count at 0 rather than -1.
		Assert.Equal(0, PPController.GetRockCount());
	}

	[Theory]
	[InlineData(9999, "9,999")]
	[InlineData(12340, "12.34k")]
	[InlineData(250000, "250k")]
	[InlineData(1234567, "1.23M")]
	[InlineData(123456789, "123.5M")]
	[InlineData(5, "5")]
	public void FormatNumber(long n, string text)
	{
		Assert.Equal(text, Helper.FormatNumber(n));
	}

	[Fact]
	public void ReshuffleRemapAndWaits()
	{
		var a = Enumerable.Range(0, 20).ToArray();
		Helper.Reshuffle(a, 5);
		// Reshuffle(a, 5) keeps the first five in place and only permutes the rest. A start of 25,
		// past the end, leaves the list unchanged.
		Assert.Equal(Enumerable.Range(0, 5), a.Take(5));
		Assert.Equal(Enumerable.Range(0, 20), a.OrderBy(x => x));
		var l = Enumerable.Range(0, 20).ToList();
		Helper.Reshuffle(l, 25);
		Assert.Equal(Enumerable.Range(0, 20), l);
		// 5 sits halfway in [0,10], so it maps to 150 in [100,200].
		Assert.Equal(150f, Helper.Remap(5, 0, 10, 100, 200));

		var host = new GameObject().AddComponent<Helper>();
		int calls = 0;
		Helper.Wait(host, 0.5f, () => calls++);
		Helper.WaitRealTime(host, 0.5f, () => calls += 10);
		Engine.RunFor(0.4f);
		Assert.Equal(0, calls);
		Engine.RunFor(0.2f);
		// Both waits fire between 0.4 and 0.6 s: the scaled one adds 1 and the real-time one adds
		// 10.
		Assert.Equal(11, calls);
		Helper.Wait(host, 0.5f, () => calls++);
		host.gameObject.SetActive(false);
		Engine.RunFor(1f);
		// Deactivating the host stops its pending wait, since Unity halts coroutines on inactive
		// objects.
		Assert.Equal(11, calls);
	}

	[Fact]
	public void Sound()
	{
		var go = Inactive("audio");
		var am = go.AddComponent<AudioManager>();
		var clips = new[] { AudioClip.Create("a", 44100, 1, 44100, false), AudioClip.Create("b", 44100, 1, 44100, false) };
		foreach (var f in new[] { "playerAS", "swordAttack", "coinCollect", "canonHit" })
			Set(am, f, Source(go.transform));
		Set(am, "playerDeadClip", clips);
		Set(am, "axeHitClip", clips);
		am.bgMusic = Source(go.transform);
		am.buttonAS = Source(go.transform);
		Assert.Same(am, AudioManager.Instance);
		go.SetActive(true);

		am.PlayDeadAudio();
		var player = Get<AudioSource>(am, "playerAS");
		// The death sound uses one of the given clips.
		Assert.True(player.isPlaying && clips.Contains(player.clip));

		var coin = Get<AudioSource>(am, "coinCollect");
		am.PlayGetCoinAudio();
		Engine.RunFor(0.4f);
		Assert.False(coin.isPlaying);
		Engine.RunFor(0.2f);
		// The coin sound starts between 0.4 and 0.6 s after the call.
		Assert.True(coin.isPlaying);

		var canon = Get<AudioSource>(am, "canonHit");
		canon.transform.parent.gameObject.SetActive(true);
		am.PlayCanonHitAudio(new Vector3(3, 0, 4));
		// The hit source moves to the given point before playing.
		Assert.Equal((new Vector3(3, 0, 4), true), (canon.transform.position, canon.isPlaying));

		am.ToggleMusic();
		// Each toggle flips the BgMusic pref and starts or stops the music.
		Assert.Equal((1, true), (PlayerPrefs.GetInt("BgMusic"), am.bgMusic.isPlaying));
		am.ToggleMusic();
		Assert.Equal((0, false), (PlayerPrefs.GetInt("BgMusic"), am.bgMusic.isPlaying));
	}

	[Theory]
	[InlineData(null, false)]
	[InlineData(0, false)]
	[InlineData(1, true)]
	public void ClickSoundFollowsTheSoundSetting(int? isSound, bool plays)
	{
		var am = new GameObject("audio").AddComponent<AudioManager>();
		am.buttonAS = Source(am.transform);
		if (isSound.HasValue) PlayerPrefs.SetInt("IsSound", isSound.Value);
		var button = new GameObject("button").AddComponent<Button>();
		int clicks = 0;
		button.onClick.AddListener(() => clicks++);
		button.gameObject.AddComponent<PlayButtonClickAudio>();
		button.onClick.Invoke();
		// A missing IsSound key behaves like 0, so no click is heard.
		Assert.Equal(plays, am.buttonAS.isPlaying);
		button.gameObject.SetActive(false);
		button.gameObject.SetActive(true);
		button.onClick.Invoke();
		// After a disable and enable cycle, the button's own listener still runs once per click.
		Assert.Equal(2, clicks);
	}

	[Fact]
	public void Haptics()
	{
		var haptic = new GameObject().AddComponent<HapticManager>();
		// Adding the manager stores haptics as on by default.
		Assert.Equal(1, PlayerPrefs.GetInt("ishaptic"));
		var device = TapticPlugin.Haptics.Instance;
		HapticManager.Medium();
		Assert.Equal(TapticPlugin.ImpactFeedback.SoftCompat, device.LastImpact);
		HapticManager.Heavy();
		PlayerPrefs.SetInt("ishaptic", 0);
		HapticManager.Light();
		// Light is ignored while haptics are off, so the last impact stays Heavy.
		Assert.Equal(TapticPlugin.ImpactFeedback.Heavy, device.LastImpact);
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		haptic.gameObject.SetActive(false);
		Assert.True(PlayerPrefs.HasKey("ishaptic"));
	}

	[Theory]
	[InlineData(ToggleType.IsSound, "IsSound")]
	[InlineData(ToggleType.IsHaptic, "ishaptic")]
	[InlineData(ToggleType.IsMusic, "BgMusic")]
	public void SettingsToggle(ToggleType type, string key)
	{
		var am = new GameObject("audio").AddComponent<AudioManager>();
		am.bgMusic = Source(am.transform);
		PlayerPrefs.SetInt(key, 1);
		var go = Inactive("toggle");
		var button = go.AddComponent<Image>().gameObject.AddComponent<Button>();
		button.image = go.GetComponent<Image>();
		var t = go.AddComponent<ToggleButton>();
		t.button = button;
		t.toggleType = type;
		t.toggleOn = Sprite.Create(null, default, default);
		t.toggleOff = Sprite.Create(null, default, default);
		var heard = new List<bool>();
		t.OnToggle += heard.Add;
		go.SetActive(true);
		// With the key at 1, the button shows the on sprite at full white.
		Assert.Equal((t.toggleOn, Color.white), (button.image.sprite, button.image.color));

		button.onClick.Invoke();
		Assert.Equal((0, t.toggleOff, 0.6f), (PlayerPrefs.GetInt(key), button.image.sprite, button.image.color.a));
		// A click stores 0, shows the off sprite dimmed to 0.6 alpha, and reports true from
		// enabling and then false.
		Assert.Equal(new[] { true, false }, heard);
	}

	[Fact]
	public void CameraZoom()
	{
		PlayerPrefs.SetInt(PlayerPrefsValues.IS_ZOOM, 1);
		var go = Inactive("cam");
		var main = new GameObject("main").AddComponent<Camera>();
		var ui = new GameObject("ui").AddComponent<Camera>();
		var button = new GameObject("zoom").AddComponent<Button>();
		var ft = go.AddComponent<FollowTarget>();
		ft.mainCamera = main;
		ft.uiCamera = ui;
		Set(ft, "zoomToggleButton", button);
		Set(ft, "zoomCameraPos", new Vector3(0, 1, 2));
		Set(ft, "zoomCameraPosTPS", new Vector3(0, 3, 4));
		go.SetActive(true);
		Engine.Step();
		// Zoom on places the main camera at the TPS offset and the UI camera at the zoom offset.
		Assert.Equal((new Vector3(0, 3, 4), new Vector3(0, 1, 2)), (main.transform.localPosition, ui.transform.localPosition));

		button.onClick.Invoke();
		// Zoom off moves both cameras to zero, and ToggleCamera then keeps the main camera there.
		Assert.Equal((0, Vector3.zero, Vector3.zero), (PlayerPrefs.GetInt(PlayerPrefsValues.IS_ZOOM), main.transform.localPosition, ui.transform.localPosition));
		ft.ToggleCamera();
		Assert.Equal(Vector3.zero, main.transform.localPosition);

		button.onClick.Invoke();
		Assert.Equal((1, new Vector3(0, 1, 2)), (PlayerPrefs.GetInt(PlayerPrefsValues.IS_ZOOM), main.transform.localPosition));
		ft.ToggleCamera();
		// With zoom on, ToggleCamera switches the main camera between the zoom and TPS positions.
		Assert.Equal(new Vector3(0, 3, 4), main.transform.localPosition);
	}

	[Fact]
	public void SavedValueLabel()
	{
		PPController.SetItem(PPKeys.LevelNo, 7);
		var go = Inactive();
		var label = go.AddComponent<TextMeshPro>();
		var p = go.AddComponent<PlayerPrefsToText>();
		p.label = label;
		p.key = PPKeys.LevelNo;
		p.prefix = "Level ";
		go.SetActive(true);
		Engine.Step();
		// After one step the label shows the prefix followed by the saved value.
		Assert.Equal("Level 7", label.text);
	}

	[Fact]
	public void TestPrefsTool()
	{
		PlayerPrefs.SetInt("keep", 1);
		var tool = new GameObject().AddComponent<PlayerPrefsController>();
		tool.AddTestStrings();
		// The kept key plus five test strings makes 6. Five ints and five floats plus the kept key
		// make 11.
		Assert.Equal(6, PlayerPrefs.GetAll().Count);
		tool.RemoveTestStrings();
		tool.AddTestInt();
		System.Threading.Thread.Sleep(2);
		tool.AddTestFloat();
		Assert.Equal(11, PlayerPrefs.GetAll().Count);
		tool.RemoveTestInt();
		Assert.Equal(6, PlayerPrefs.GetAll().Count);
		tool.RemoveTestFloat();
		Assert.Equal(new[] { "keep" }, PlayerPrefs.GetAll().Keys);
		tool.DeleteAll();
		Assert.Empty(PlayerPrefs.GetAll());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void RotateTweenLoopsOnlyWhenAskedTo(bool isLoop)
	{
		var go = Inactive();
		var anim = go.AddComponent<DoTweenRotateAnim>();
		anim.rotateSpeed = new Vector3(0, 0, 90);
		anim.duration = 1;
		anim.isLoop = isLoop;
		go.SetActive(true);
		Engine.RunFor(2.5f);
		var z = go.transform.eulerAngles.z;
		Engine.RunFor(0.5f);
		// Over the last 0.5 s the angle still moves only when looping. A one-shot tween has
		// already finished after 2.5 s.
		Assert.Equal(isLoop, Mathf.Abs(Mathf.DeltaAngle(z, go.transform.eulerAngles.z)) > 1);
		go.SetActive(false);
		z = go.transform.eulerAngles.z;
		Engine.RunFor(0.5f);
		// A deactivated object holds its angle.
		Assert.Equal(z, go.transform.eulerAngles.z);
	}

	[Fact]
	public void ScaleTweenRunsOnEnableAndStopsOnDestroy()
	{
		var go = Inactive();
		var anim = go.AddComponent<DoTweenScaleAnim>();
		anim.initScale = 0;
		anim.endScale = 2;
		anim.duration = 1;
		anim.isLoop = true;
		anim.loopEndScale = 1;
		anim.loopDuration = 1;
		go.SetActive(true);
		Engine.RunFor(0.9f);
		// At 0.9 s of the 1 s grow from 0 to 2, the scale is between 1.5 and 2. The loop then
		// settles near 1.
		Assert.InRange(go.transform.localScale.x, 1.5f, 2f);
		Engine.RunFor(1.3f);
		Assert.Equal(1, go.transform.localScale.x, 2);
		go.SetActive(false);
		go.SetActive(true);
		// Re-enabling restarts from the initial scale.
		Assert.Equal(0, go.transform.localScale.x);
		Object.Destroy(go);
		// Time runs after Destroy to check that the tween stops without error.
		Engine.RunFor(1f);
	}

	[Theory]
	[InlineData(typeof(HammerRotation))]
	[InlineData(typeof(ZRotation))]
	public void RotationSpinsOrOrbits(System.Type type)
	{
		var spin = (MonoBehaviour)new GameObject().AddComponent(type);
		Set(spin, "rotationSpeed", 90f);
		Set(spin, "isSelf", true);
		var orbit = (MonoBehaviour)new GameObject().AddComponent(type);
		orbit.transform.position = new Vector3(1, 0, 0);
		Set(orbit, "rotationSpeed", 90f);
		Engine.RunFor(1f, 0.25f);
		// Spinning at 90°/s for 1 s gives -90°, read back as 270, with no movement.
		Assert.Equal((270f, Vector3.zero), (Mathf.Round(spin.transform.eulerAngles.z), spin.transform.position));
		// Orbiting turns (1,0,0) a quarter turn about the origin to (0,-1,0).
		Assert.True(Vector3.Distance(new Vector3(0, -1, 0), orbit.transform.position) < 1e-3f);
	}

	[Fact]
	public void SmallSceneComponents()
	{
		var target = new GameObject("target").transform;
		target.position = new Vector3(1, 2, 3);
		target.rotation = Quaternion.Euler(0, 90, 0);
		var follower = new GameObject().AddComponent<MoveTowards>();
		follower.target = target;
		follower.offset = Vector3.up;
		var mirror = Inactive().AddComponent<MirrorTransform>();
		mirror.copyFrom = target;
		Set(mirror, "mirrorPosition", true);
		Set(mirror, "mirrorRotation", true);
		Set(mirror, "offset", Vector3.right);
		Set(mirror, "rotationOffset", new Vector3(0, 90, 0));
		mirror.gameObject.SetActive(true);
		Engine.Step();
		// The follower sits at the target plus up. The mirror sits at the target plus right, with
		// 90° added to the target's 90° yaw.
		Assert.Equal((new Vector3(1, 3, 3), new Vector3(2, 2, 3)), (follower.transform.position, mirror.transform.position));
		Assert.Equal(180f, mirror.transform.eulerAngles.y, 1);
		target.position = Vector3.zero;
		mirror.SetParentChange();
		// SetParentChange re-applies the offset to the moved target.
		Assert.Equal(Vector3.right, mirror.transform.position);

		int enabled = 0, disabled = 0;
		var go = Inactive();
		var onEnable = go.AddComponent<OnEnableEvent>();
		var sync = go.AddComponent<SyncDisable>();
		var enableEvent = new UnityEvent();
		var disableEvent = new UnityEvent();
		enableEvent.AddListener(() => enabled++);
		disableEvent.AddListener(() => disabled++);
		Set(onEnable, "enableEvent", enableEvent);
		Set(sync, "disableEvent", disableEvent);
		go.SetActive(true);
		go.SetActive(false);
		go.SetActive(true);
		// The enable event fires on each of two activations, and the disable event on the one
		// deactivation.
		Assert.Equal((2, 1), (enabled, disabled));

		var loader = Inactive().AddComponent<LoaderService>();
		loader.loader = new GameObject("spinner");
		loader.gameObject.SetActive(true);
		LoaderService.Instance.Show();
		var shown = loader.loader.activeSelf;
		LoaderService.Instance.Hide();
		Assert.Equal((true, false), (shown, loader.loader.activeSelf));
	}

	[Fact]
	public void KeptAcrossSceneLoads()
	{
		var kept1 = new GameObject("a").AddComponent<DontDestroy>();
		var kept2 = new GameObject("b").AddComponent<DontDestroyOnLoad>();
		var lost = new GameObject("c");
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		Engine.Step();
		Assert.True(kept1 != null && kept2 != null);
		// Unity's null check reports destroyed objects as null, so only the two kept objects
		// survive the load.
		Assert.True(lost == null);
	}

	[Fact]
	public void NotchOffsetMovesListedObjects()
	{
		// The safe area leaves 30 pixels on the left and 40 at the top.
		Screen.safeArea = new Rect(30, 0, Screen.width - 30, Screen.height - 40);
		var manager = Inactive().AddComponent<NotchOffsetManager>();
		manager.objectsList = new List<NotchOffsetItem>
		{
			new NotchOffsetItem { objectName = "top" },
			new NotchOffsetItem { objectName = "side", isSides = true },
		};
		manager.gameObject.SetActive(true);
		var top = new GameObject("top").AddComponent<NotchOffset>();
		var side = new GameObject("side").AddComponent<NotchOffset>();
		var other = Inactive("other");
		other.transform.localPosition = Vector3.one;
		other.AddComponent<NotchOffset>();
		other.SetActive(true);
		Screen.safeArea = new Rect(0, 0, Screen.width, Screen.height);
		// Offsets are applied when the objects are created and are kept after the safe area is
		// restored. An unlisted name is set to zero.
		Assert.Equal((new Vector3(0, -40, 0), new Vector3(30, 0, 0), Vector3.zero), (top.transform.localPosition, side.transform.localPosition, other.transform.localPosition));
	}

	[Fact]
	public void JoystickMovesTheCharacter()
	{
		var go = new GameObject();
		go.AddComponent<CharacterController>();
		var jm = go.AddComponent<JoystickMovement>();
		jm.moveSpeed = 4;
		for (int i = 0; i < 10; i++)
		{
			Engine.Step(0.1f);
			jm.Move(Vector3.forward);
		}
		// Ten steps of 0.1 s at speed 4 move the character 4 units forward.
		Assert.Equal(4f, go.transform.position.z, 3);
	}
}
