/*
 * Drives UI and feedback components through the static EventsController events and the engine
 * clock, then checks what shows: floating numbers, message tint, spawn countdown, screen fade,
 * pooled particles, health bars, the home marker and trigger forwarding. Each test wires fields
 * before SetActive(true), so activation callbacks find them in place, then raises events or moves
 * colliders and advances time with Engine.Step or Engine.RunFor. Inactive, Set and Get come in
 * through the static import of ProgressSettingsTests. A static list collects event names for the
 * first test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static ProgressSettingsTests;

public class EventsFeedbackTests : EngineTest
{
	/// <summary>
	/// Static because the compiled handlers call a static method; it is cleared before each Raise
	/// so only that call's events are compared.
	/// </summary>
	static readonly List<string> heard = new List<string>();
	static void Heard(string name) => heard.Add(name);

	[Fact]
	public void EveryRaiseReachesItsEvent()
	{
		// Hooks one handler onto every public static event, each built as a lambda of that event's
		// own delegate type that ignores its arguments and records the event name.
		var events = typeof(EventsController).GetEvents(BindingFlags.Public | BindingFlags.Static);
		var handlers = events.Select(e =>
		{
			var ps = e.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
			// An expression tree lets one body fit any signature: the parameters copy Invoke's,
			// but only the constant event name reaches Heard.
			var h = Expression.Lambda(e.EventHandlerType, Expression.Call(typeof(EventsFeedbackTests).GetMethod(nameof(Heard), BindingFlags.NonPublic | BindingFlags.Static), Expression.Constant(e.Name)), ps).Compile();
			e.AddEventHandler(null, h);
			return (e, h);
		}).ToList();
		try
		{
			// The count check plus the one-name check per raiser tie each Raise method to exactly
			// one event.
			var raises = typeof(EventsController).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.Name.StartsWith("Raise")).ToList();
			Assert.Equal(events.Length, raises.Count);
			foreach (var m in raises)
			{
				heard.Clear();
				// Arguments are defaults, zero-like for value types and null for references, so
				// each raiser is called with empty payloads.
				m.Invoke(null, m.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
				// The expected event is the method name minus "Raise", prefixed "On"; for example
				// RaiseSendMsgEvent expects OnSendMsgEvent, and EnemyTownHallFall is mapped to the
				// EnemyTowerFall event.
				var name = m.Name.Substring(5).Replace("EnemyTownHallFall", "EnemyTowerFall");
				// Exactly one name must be heard, so a raiser that fires nothing or two events
				// fails; NotEnoughCash is the one name given a lowercase "on".
				Assert.Equal(new[] { (name == "NotEnoughCash" ? "on" : "On") + name }, heard);
			}
		}
		finally
		{
			// The events are static, so handlers left attached would keep calling Heard in later
			// tests.
			foreach (var (e, h) in handlers) e.RemoveEventHandler(null, h);
		}
	}

	/// <summary>
	/// The template sits at y -100, so any asserted position proves a spawned copy was moved there.
	/// </summary>
	static (Canvas, Transform) FloatingText()
	{
		var canvas = new GameObject("canvas").AddComponent<Canvas>();
		var prefab = new GameObject("floating").AddComponent<TextMeshPro>().transform;
		prefab.position = new Vector3(0, -100, 0);
		return (canvas, prefab);
	}

	[Fact]
	public void FloatingNumbers()
	{
		var (canvas, prefab) = FloatingText();
		var ui = Inactive().AddComponent<PlayerUI>();
		ui.floatingText = prefab;
		ui.gameObject.SetActive(true);

		EventsController.RaisePlayerGetCoinEvent(5, new Vector3(10, 20, 0));
		EventsController.RaisePlayerDamageDealEvent(7, new Vector3(1, 2, 3));
		// After 0.15 s a coin of 5 is expected under the canvas as "5<sprite=1>" at the event's
		// position.
		Engine.RunFor(0.15f);
		var coin = canvas.GetComponentInChildren<TMP_Text>();
		Assert.Equal("5<sprite=1>", coin.text);
		Assert.Equal(new Vector3(10, 20, 0), coin.transform.position);
		var damage = UnityEngine.Object.FindObjectsOfType<TextMeshPro>().Single(t => t.text == "<sprite=3>7");
		Assert.Equal(new Vector3(1, 2, 3), damage.transform.position);
		// Compared with == because a destroyed Unity object equals null while the reference itself
		// is not null; both numbers are gone 1.5 s later.
		Engine.RunFor(1.5f);
		Assert.True(coin == null);
		Assert.True(damage == null);

		// A rock deposit of 9 shows "<sprite=1>9" at the fixed point (170, 40, 0); about 0.95 s in
		// its alpha is below 1 and by 1.55 s it is destroyed.
		EventsController.RaiseBulkDepositRockEvent(9);
		Engine.RunFor(0.15f);
		var rock = canvas.GetComponentInChildren<TMP_Text>();
		Assert.Equal("<sprite=1>9", rock.text);
		Assert.Equal(new Vector3(170, 40, 0), rock.transform.position);
		Engine.RunFor(0.8f);
		Assert.True(rock.color.a < 1);
		Engine.RunFor(0.6f);
		Assert.True(rock == null);
	}

	[Fact]
	public void NoFloatingNumbersDuringAnimalPrize()
	{
		var (canvas, prefab) = FloatingText();
		var ui = Inactive().AddComponent<PlayerUI>();
		ui.floatingText = prefab;
		ui.gameObject.SetActive(true);
		// The static flag must suppress both kinds of number; finally clears it so later tests
		// start with it off.
		GameHelper.IsAnimalPrize = true;
		try
		{
			EventsController.RaisePlayerGetCoinEvent(5, Vector3.zero);
			EventsController.RaiseBulkDepositRockEvent(9);
			Engine.RunFor(0.5f);
			Assert.Null(canvas.GetComponentInChildren<TMP_Text>());
		}
		finally { GameHelper.IsAnimalPrize = false; }
	}

	[Fact]
	public void MessageLineIsTintedThenWhiteAndStopsWhenDisabled()
	{
		var go = Inactive();
		var msg = go.AddComponent<MsgUI>();
		msg.msgText = go.AddComponent<TextMeshPro>();
		go.SetActive(true);
		EventsController.RaiseSendMsgEvent("attack!", 1);
		Assert.Equal("attack!", msg.msgText.text);
		Assert.Equal(new Color(247 / 255f, 169 / 255f, 78 / 255f), msg.msgText.color);
		Engine.RunFor(0.2f);
		Assert.Equal(Color.white, msg.msgText.color);
		// While the object is inactive a new message leaves the old text, so the listener is
		// expected off when disabled.
		go.SetActive(false);
		EventsController.RaiseSendMsgEvent("later", 0);
		Assert.Equal("attack!", msg.msgText.text);
	}

	[Fact]
	public void SpawnCountdown()
	{
		var go = Inactive();
		var ring = new GameObject("ring").transform;
		ring.SetParent(go.transform);
		var timer = go.AddComponent<RadialTimerUI>();
		var text = new GameObject("count").AddComponent<TextMeshPro>();
		Set(timer, "_npcType", NPCType.Archer);
		Set(timer, "counterText", text);
		go.SetActive(true);

		// A start for another NPC type is ignored: spawnTime stays 0.
		EventsController.RaiseSoldierSpawnStart(NPCType.Swordsman, 4);
		Engine.Step();
		Assert.Equal(0f, timer.spawnTime);
		// Traced for an Archer start with 4: after 1 s the ring's x scale is 0.5 to one decimal
		// and the counter reads "1"; after 2.1 s it is 1 and "0".
		EventsController.RaiseSoldierSpawnStart(NPCType.Archer, 4);
		Engine.RunFor(1f);
		Assert.Equal(0.5f, ring.localScale.x, 1);
		Assert.Equal("1", text.text);
		Engine.RunFor(1.1f);
		Assert.Equal(1f, ring.localScale.x);
		Assert.Equal("0", text.text);

		EventsController.RaiseSoldierSpawnStart(NPCType.Archer, 4);
		Engine.RunFor(2f);
		Assert.Equal(0.5f, ring.localScale.x, 1);
		// A barrack update clears the countdown only for the timer's own type: Swordsman leaves
		// spawnTime running, Archer sets it to 0.
		EventsController.RaiseBarrackUpdateEvent(NPCType.Swordsman);
		Assert.NotEqual(0f, timer.spawnTime);
		EventsController.RaiseBarrackUpdateEvent(NPCType.Archer);
		Assert.Equal(0f, timer.spawnTime);
	}

	static Fade NewFade()
	{
		var go = Inactive("fade");
		var f = go.AddComponent<Fade>();
		f.fade = new GameObject("overlay").AddComponent<Image>();
		go.SetActive(true);
		return f;
	}

	[Theory]
	[InlineData(0.2f, 0f)]
	[InlineData(0.9f, 0.5f)]
	public void ScreenFade(float hammer, float wait)
	{
		// After one step the first Fade is Fade.Instance and the second is destroyed, so only one
		// survives.
		var f = NewFade();
		var second = NewFade();
		Engine.Step();
		Assert.Same(f, Fade.Instance);
		Assert.True(second == null);
		var v = Inactive().AddComponent<Vollhammer>();
		v.vollhammer = new GameObject().AddComponent<Image>();
		v.vollhammer.fillAmount = hammer;
		v.gameObject.SetActive(true);

		f.fade.color = Color.clear;
		f.FadeIn();
		Engine.RunFor(0.45f);
		// With fillAmount 0.2 the overlay is nearly opaque (alpha 0.9 to 1) at 0.45 s; with 0.9 it
		// is still fully clear, a 0.5 s wait before fading.
		Assert.InRange(f.fade.color.a, wait > 0 ? 0f : 0.9f, wait > 0 ? 0f : 1f);
		Engine.RunFor(wait + 1f);
		Assert.Equal(0f, f.fade.color.a, 2);
		f.fade.color = Color.white;
		f.FadeOut();
		Engine.RunFor(1.05f);
		Assert.Equal(0f, f.fade.color.a, 2);
	}

	[Fact]
	public void BuildParticlesComeFromThePool()
	{
		Inactive().AddComponent<PoolManager>().gameObject.SetActive(true);
		var step = new GameObject("step").AddComponent<ParticleSystem>();
		var factory = Inactive().AddComponent<Factory>();
		Set(factory, "buildStepParticle", step);
		Set(factory, "buildCompleteParticle", new GameObject("done").AddComponent<ParticleSystem>());
		factory.gameObject.SetActive(true);

		// The result is a copy, not the template, placed at the point and already playing.
		var p = Factory.Instance.GetBuildStepParticle(new Vector3(1, 2, 3));
		Assert.NotSame(step, p);
		Assert.Equal(new Vector3(1, 2, 3), p.transform.position);
		Assert.True(p.isPlaying);
		// About 3 s later the copy is deactivated and the next step request returns it again; the
		// complete particle is a different object.
		Engine.RunFor(3.05f);
		Assert.False(p.gameObject.activeSelf);
		Assert.Same(p, Factory.Instance.GetBuildStepParticle(Vector3.zero));
		Assert.NotSame(p, Factory.Instance.GetBuildCompleteParticle(Vector3.zero));
	}

	static UIHealth Bar(bool autoFade)
	{
		var go = Inactive("bar");
		var bar = go.AddComponent<UIHealth>();
		var mask = new GameObject("mask").AddComponent<SpriteRenderer>();
		var fill = new GameObject("fill").AddComponent<SpriteRenderer>();
		mask.sharedMaterial = new Material((Shader)null);
		fill.sharedMaterial = new Material((Shader)null);
		mask.size = fill.size = new Vector2(24, 1);
		Set(bar, "mask", mask);
		Set(bar, "fill", fill);
		Set(bar, "healthText", go.AddComponent<TextMeshPro>());
		Set(bar, "autoFade", autoFade);
		go.SetActive(true);
		return bar;
	}

	static SpriteRenderer Renderer(UIHealth bar, string name) => Get<SpriteRenderer>(bar, name);

	[Fact]
	public void HealthBarFollowsHealth()
	{
		var bar = Bar(false);
		// Half health gives a mask width of 14.1 out of 24, to three decimals, and the text "50 /
		// 100".
		bar.SetHealth(50, 100);
		Engine.Step();
		Assert.Equal(14.1f, Renderer(bar, "mask").size.x, 3);
		Assert.Equal("50 / 100", bar.GetComponent<TMP_Text>().text);
		bar.SetBarFillEffect(100);
		Assert.Equal(24f, Renderer(bar, "fill").size.x, 3);
		bar.Initialize(80);
		Engine.Step();
		Assert.Equal("80 / 80", bar.GetComponent<TMP_Text>().text);

		var life = new GameObject("unit").AddComponent<ALife>();
		life.SetMaxHealth(100);
		bar.SetHealth(life);
		life.TakeDamage(75);
		Engine.Step();
		Assert.Equal("25 / 100", bar.GetComponent<TMP_Text>().text);
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(5, true)]
	[InlineData(17, true)]
	[InlineData(10, false)]
	public void AutoFadeHidesAtZeroAndShowsAtItsMarks(int health, bool shown)
	{
		var bar = Bar(true);
		var shared = Renderer(bar, "mask").sharedMaterial;
		// The shared material must stay at 1 while the renderer's current material shows 1 or 0,
		// so visibility is set per renderer.
		shared.SetFloat("_Visible", 1);
		var life = new GameObject("unit").AddComponent<ALife>();
		life.SetMaxHealth(100);
		bar.SetHealth(life);
		Engine.Step();
		Assert.False(bar.GetComponent<TMP_Text>().enabled);
		Assert.Equal(1f, shared.GetFloat("_Visible"));
		life.Health = health;
		Assert.Equal(shown, bar.GetComponent<TMP_Text>().enabled);
		Assert.Equal(shown ? 1f : 0f, Renderer(bar, "mask").sharedMaterial.GetFloat("_Visible"));
		// Health 0, 10 hide and 5, 17 show; once the bar is inactive, dropping health no longer
		// changes the text.
		bar.gameObject.SetActive(false);
		life.Health = 0;
		Assert.Equal(shown, bar.GetComponent<TMP_Text>().enabled);
	}

	static ReturnHomeMarker Marker(out Transform target)
	{
		var cam = new GameObject("cam").AddComponent<Camera>();
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		Inactive().AddComponent<AbilityManager>().hasHQ = true;
		AbilityManager.Instance = UnityEngine.Object.FindObjectOfType<AbilityManager>(true);
		var go = Inactive("marker");
		go.AddComponent<Image>();
		var m = go.AddComponent<ReturnHomeMarker>();
		m.homeIcon = new GameObject("icon").AddComponent<RectTransform>();
		m.homeIcon.gameObject.AddComponent<Image>();
		m.arrow = new GameObject("arrow").AddComponent<RectTransform>();
		m.target = target = new GameObject("hero").transform;
		m.zDistance = 10;
		go.SetActive(true);
		return m;
	}

	[Fact]
	public void HomeMarkerPinsToTheEdgeTowardHome()
	{
		GameData.HomeDirection = Direction.Left;
		var m = Marker(out var target);
		m.SetMarkerTo(true);
		Assert.Equal(new Vector3(-1, 1, 1), m.arrow.localScale);
		// Home to the left mirrors the arrow on x; a target at x -200 pins the icon at x 0 and the
		// arrow at x -25, turned 90 degrees.
		target.localPosition = new Vector3(-200, 0, 0);
		Engine.Step();
		var icon = m.homeIcon.GetComponent<Image>();
		Assert.True(icon.enabled);
		Assert.True(m.arrow.gameObject.activeSelf);
		Assert.Equal(0f, m.homeIcon.anchoredPosition.x);
		Assert.Equal(-25f, m.arrow.anchoredPosition.x);
		Assert.Equal(90f, m.arrow.eulerAngles.z, 1);

		target.localPosition = new Vector3(-5, 0, 0);
		Engine.Step();
		Assert.False(icon.enabled);
		Assert.False(m.arrow.gameObject.activeSelf);

		GameData.HomeDirection = Direction.Up;
		m.SetMarkerTo(true);
		Assert.Equal(new Vector3(1, -1, 1), m.arrow.localScale);
		m.SetMarkerTo(false);
		Assert.False(m.gameObject.activeSelf);

		var sprite = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
		m.SetHomeIcon(sprite);
		Assert.Same(sprite, m.GetComponent<Image>().sprite);
		Assert.Same(sprite, icon.sprite);
	}

	/// <summary>
	/// A kinematic rigidbody on each box lets Unity report trigger contacts, which need a rigidbody
	/// on at least one collider of the pair.
	/// </summary>
	static Collider Box(string name, Vector3 pos, bool trigger)
	{
		var go = new GameObject(name);
		go.transform.position = pos;
		var c = go.AddComponent<BoxCollider>();
		c.isTrigger = trigger;
		go.AddComponent<Rigidbody>().isKinematic = true;
		return c;
	}

	[Fact]
	public void TriggersAreForwarded()
	{
		var front = Box("front", Vector3.zero, true).gameObject.AddComponent<FrontCollider>();
		var entered = new List<Collider>();
		var exited = new List<Collider>();
		// Both enter hooks feed one list, so a single entry must appear twice.
		front.onTriggerEnter += entered.Add;
		front.OnTriggerEnterCallBack += entered.Add;
		front.onTriggerExit += exited.Add;

		var baseTrigger = Box("base", new Vector3(10, 0, 0), true).gameObject.AddComponent<SendTriggerEventUpward3D>();
		baseTrigger.OnPlayerBaseEnterTrigger = new UnityEvent();
		baseTrigger.OnPlayerBaseExitTrigger = new UnityEvent();
		int baseEnter = 0, baseExit = 0;
		baseTrigger.OnPlayerBaseEnterTrigger.AddListener(() => baseEnter++);
		baseTrigger.OnPlayerBaseExitTrigger.AddListener(() => baseExit++);

		var rock = Box("rock", new Vector3(5, 0, 0), false);
		// The first step registers the rock at x 5, touching neither unit box; moving it to the
		// origin gives one enter on the front.
		Engine.Step();
		rock.transform.position = Vector3.zero;
		Engine.Step();
		Assert.Equal(new[] { rock, rock }, entered);
		Assert.Same(rock.gameObject, front.GetColliderGameObject());
		// Moving to x 10 leaves the front and enters the base; back at x 5 it leaves the base.
		rock.transform.position = new Vector3(10, 0, 0);
		Engine.Step();
		Assert.Equal(new[] { rock }, exited);
		Assert.Equal((1, 0), (baseEnter, baseExit));
		rock.transform.position = new Vector3(5, 0, 0);
		Engine.Step();
		Assert.Equal((1, 1), (baseEnter, baseExit));
	}

	[Fact]
	public void ChildTriggersReachTheCannon()
	{
		var canonGo = Inactive("canon");
		var canon = canonGo.AddComponent<Canon>();
		canon.dirTarget = new GameObject("dir").transform;
		canon.dirTarget.SetParent(canonGo.transform);
		canon.startPoint = canon.dirTarget;
		canon.explosion = new GameObject("boom").AddComponent<ParticleSystem>();
		canon.canonPrefab = new GameObject("ball");
		var trigger = Box("range", Vector3.zero, true);
		trigger.transform.SetParent(canonGo.transform);
		trigger.gameObject.AddComponent<SendCollisionEventUpward3D>();
		canonGo.SetActive(true);

		var mob = Box("mob", new Vector3(5, 0, 0), false);
		mob.tag = "TAG_MOB";
		mob.gameObject.layer = LayerMask.NameToLayer("THROWABLE");
		Engine.Step();
		mob.transform.position = Vector3.zero;
		Engine.Step();
		// Two "ball" objects are the template plus one fired shot.
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("ball")));
		// At x 3 the mob is outside the unit range box; 4 s later only the template remains and
		// its health is still 100.
		mob.transform.position = new Vector3(3, 0, 0);
		var life = mob.gameObject.AddComponent<ALife>();
		mob.gameObject.AddComponent<BaseController>();
		Engine.RunFor(4f);
		Assert.Equal((1, 100), (UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("ball")), life.Health));
	}
}
