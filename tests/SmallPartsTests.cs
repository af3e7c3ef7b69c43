/*
 * Exercises a set of small game components one at a time, mostly against the test engine's frame
 * loop. Most tests build their objects inside Engine.Build, advance time with Frame, RunFrames or
 * RunSeconds, and then read back transforms, texts, materials or private fields. Two local helpers
 * do the shared work: Add creates a named object carrying one component, and Near compares vectors
 * within a tolerance. A few tests call components directly with no frames: time conversion, ghost
 * curve saving, the state machine, the popup list and the parent helper.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game.States;
using UnityEngine;
using Xunit;

/// <summary>
/// The small parts, each through its own script.
/// </summary>
public class SmallPartsTests : GameTest
{
	/// <summary>
	/// Passes when the straight-line distance is under the tolerance, 0.001 by default, and prints
	/// both vectors on failure.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
	{
		Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", got " + actual);
	}

	/// <summary>
	/// A null parent leaves the new object at the scene root; the caller gets back the added
	/// component, not the GameObject.
	/// </summary>
	static T Add<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	[Fact]
	public void TimeConversion_TruncatesToMillisecondsAndBack()
	{
		// 1.2345 seconds is 1234.5 ms, and the half is dropped.
		Assert.Equal(1234, TimeConverter.FloatToTimeInt(1.2345f));
		// -1.5 ms becomes -1, so negative values are cut toward zero rather than floored.
		Assert.Equal(-1, TimeConverter.FloatToTimeInt(-0.0015f));
		Assert.Equal(83.456f, TimeConverter.IntToTimeFloat(83456));
	}

	[Fact]
	public void GhostCurves_SurviveSaveAndLoadInOrder()
	{
		// Keys at times 0, 0.5 and 1, with positions (1,20,300), (2,21,301), (3,22,302) and a
		// rotation that changes on every axis.
		GhostCurves curves = new GhostCurves();
		for (int i = 0; i < 3; i++)
			curves.AddKey(i * 0.5f, new Vector3(1 + i, 20 + i, 300 + i), Quaternion.Euler(10 * i, 30 * i, 5 * i));

		GhostCurves loaded = new GhostLoader().LoadAnimation(GhostSaver.SaveAnimation(curves));

		// The position curves plus the four quaternion component curves, in a fixed order so that
		// before and after can be paired by index.
		AnimationCurve[] Seven(GhostCurves c) => new[] { c.xCurve, c.yCurve, c.zCurve, c.xRotationCurve, c.yRotationCurve, c.zRotationCurve, c.wRotationCurve };
		AnimationCurve[] before = Seven(curves), after = Seven(loaded);
		for (int c = 0; c < 7; c++)
		{
			Assert.Equal(3, after[c].length);
			for (int k = 0; k < 3; k++)
			{
				Assert.Equal(before[c].keys[k].time, after[c].keys[k].time, 5);
				Assert.Equal(before[c].keys[k].value, after[c].keys[k].value, 5);
			}
		}
		// The third key sits at time 1 with y equal to 22, so evaluating there must give back that
		// key's value.
		Assert.Equal(22f, loaded.yCurve.Evaluate(1f), 4);
	}

	/// <summary>
	/// Records each callback as "name.event" in a shared log, so the order of calls across states
	/// can be compared in a single list.
	/// </summary>
	class RecState : IState
	{
		readonly string name;
		readonly List<string> log;
		public RecState(string name, List<string> log) { this.name = name; this.log = log; }
		public void OnEnter() => log.Add(name + ".enter");
		public void OnResume() => log.Add(name + ".resume");
		public void OnUpdate() => log.Add(name + ".update");
		public void OnFixedUpdate() => log.Add(name + ".fixed");
		public void OnSuspend() => log.Add(name + ".suspend");
		public void OnExit() => log.Add(name + ".exit");
	}

	[Fact]
	public void StateMachine_UpdatesOnlyTheTopAndSuspendsTheRest()
	{
		List<string> log = new List<string>();
		StateMachine sm = new StateMachine();
		sm.PushState(new RecState("A", log));
		sm.PushState(new RecState("B", log));
		sm.Update();
		sm.FixedUpdate();
		sm.PopState();
		sm.Update();
		sm.PushState(new RecState("B", log));
		// The expected log shows SetState exiting every stacked state from the top down (B, then
		// the still-suspended A) before entering C.
		sm.SetState(new RecState("C", log));
		Assert.True(sm.IsActive);
		sm.PopState();

		// After C is popped the stack is empty, and IsActive reports that.
		Assert.False(sm.IsActive);
		Assert.Equal(new[] { "A.enter", "A.suspend", "B.enter", "B.update", "B.fixed", "B.exit", "A.resume", "A.update",
			"A.suspend", "B.enter", "B.exit", "A.exit", "C.enter", "C.exit" }, log);
	}

	[Fact]
	public void PopupList_OpensOnAMouseDownInsideShowsItsItemsAndPicksARow()
	{
		Rect button = new Rect(10, 10, 100, 30);
		bool show = false;
		int entry = 0;
		Vector2 scroll = Vector2.zero;
		// Puts a fresh event at the given point into Event.current and runs one pass of the list
		// with three items, returning what Popup.List returns for that event.
		bool Click(float x, float y, EventType type = EventType.MouseDown)
		{
			Event.current = new Event { type = type, mousePosition = new Vector2(x, y) };
			return Popup.List(button, button, ref show, ref entry, new GUIContent(), new object[] { "a", "b", "c" }, new GUIStyle(), null,
				button, new GUIStyle(), new Rect(10, 40, 100, 30), new Vector2(100, 30), ref scroll);
		}

		// A press outside the button neither opens the list nor takes the mouse.
		Click(200, 200);
		Assert.False(show);
		Assert.Equal(0, GUIUtility.hotControl);

		// The opening press returns false, since nothing is picked yet, and it captures
		// hotControl.
		Assert.False(Click(50, 20));
		Assert.True(show);
		Assert.NotEqual(0, GUIUtility.hotControl);

		// Closed by its caller, it opens again on the next mouse-down inside.
		show = false;
		Click(50, 20);
		Assert.True(show);

		// Released, the other controls have the mouse again; the rows in view show the items.
		GUI.buttons.Clear();
		Assert.False(Click(50, 20, EventType.MouseUp));
		Assert.Equal(0, GUIUtility.hotControl);
		// Only the first two labels are drawn as rows; "c" is expected to stay out of the 30-high
		// view.
		Assert.Equal(new[] { "a", "b" }, GUI.buttons);

		// A row pressed and released, here the second scrolled into view, is chosen and the list closes.
		scroll = new Vector2(0, 30);
		Click(50, 50);
		Assert.True(Click(50, 50, EventType.MouseUp));
		Assert.Equal((1, false), (entry, show));
	}

	[Fact]
	public void FpsDisplays_CountTheFramesAndOnlyTheKeptCopyStays()
	{
		// 0.05 s per frame gives 20 frames a second, the rate both displays are expected to
		// report.
		Engine.FrameTime = 0.05f;
		FPSDisplay display = null;
		FPSDisplayScript script = null;
		Engine.Build(() =>
		{
			display = Add<FPSDisplay>("FPS");
			script = display.gameObject.AddComponent<FPSDisplayScript>();
		});
		Engine.RunSeconds(2.2f);

		// fpsText and color are private instance fields of FPSDisplay, so they are read by
		// reflection.
		FieldInfo Field(string n) => typeof(FPSDisplay).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal("20.00 FPS", Field("fpsText").GetValue(display));
		Assert.Equal(Color.yellow, Field("color").GetValue(display));
		// 2.2 seconds is 44 frames; the range leaves room for how the script averages them.
		Assert.InRange(script.lastFPS, 20, 22);

		Engine.RegisterScene("Next", () => Add<FPSDisplay>("FPS copy"));
		Engine.LoadLevel("Next");
		Engine.Frame();
		// After the new scene loads and a frame runs, the only FPSDisplay left is the first one;
		// the copy built by "Next" is gone.
		Assert.Equal(new Object[] { display }, Object.FindObjectsOfType(typeof(FPSDisplay)));
		Assert.True(script != null);
	}

	[Fact]
	public void RigidbodyStats_ShowsSpeedAndAccelerationExceptInAMiniGame()
	{
		Rigidbody body = null;
		GUIText text = null;
		Engine.Build(() =>
		{
			body = Add<Rigidbody>("Truck");
			body.velocity = new Vector3(3, 0, 4);
			text = Add<GUIText>("Stats", body.transform);
			body.gameObject.AddComponent<RigidbodyStats>().text = text;
		});
		// The text is expected to have been taken out of the truck's hierarchy and placed at (0,
		// 0.5, 0).
		Assert.Null(text.transform.parent);
		Near(new Vector3(0, 0.5f, 0), text.transform.position);
		Assert.Equal(Color.yellow, text.material.color);

		Engine.Frame();
		// Velocity (3,0,4) has length 5; the maximum still shows 0 on this first frame.
		Assert.StartsWith("Current speed: 5.00\nMax speed: 0.00\n", text.text);
		body.velocity = new Vector3(0, 0, 15);
		Engine.Frame();
		// The maximum speed shows 5, the previous frame's speed, while the current speed is 15, so
		// each maximum shown lags one frame behind.
		Assert.Equal("Current speed: 15.00\nMax speed: 5.00\nCurrent turn speed: 0.00\nMax turn speed: 0.00\n" +
			"Current acceleration: 5000.00\nMax acceleration: 2500.00", text.text);

		string shown = text.text;
		// LevelModel.Instance is shared state; once the mini-game flag is set, the stats text must
		// stay exactly as it was.
		LevelModel.Instance.playingMiniGame = true;
		body.velocity = Vector3.zero;
		Engine.Frame();
		Assert.Equal(shown, text.text);
	}

	[Fact]
	public void Meter_KeepsItsGreyShadowsInStep()
	{
		Meter meter = null;
		Engine.Build(() =>
		{
			meter = Add<Meter>("Meter");
			meter.myName = Add<GUIText>("Name", meter.transform);
			meter.myValue = Add<GUIText>("Value", meter.transform);
		});
		// One frame runs before the setters are called, so the meter has already started.
		Engine.Frame();
		meter.ChangeName("Speed");
		meter.ChangeValue("88");
		meter.ChangeDepth(1f);

		foreach (GUIText main in new[] { meter.myName, meter.myValue })
		{
			// Each text must have exactly one child transform, its shadow; Single throws
			// otherwise.
			GUIText shadow = main.transform.Cast<Transform>().Single().GetComponent<GUIText>();
			Assert.Equal(main.text, shadow.text);
			Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 1f), shadow.material.color);
			Assert.Equal(1f, main.transform.localPosition.z, 4);
			// The shadow sits slightly right of, below and in front of its main text.
			Near(new Vector3(0.002f, -0.002f, -0.005f), shadow.transform.localPosition, 1e-4f);
		}
		Assert.Equal("Speed", meter.myName.text);
		Assert.Equal("88", meter.myValue.text);
	}

	[Fact]
	public void ParentHelper_MovesUnderANewParentAndBackToTheSavedPose()
	{
		Transform oldParent = new GameObject("Old").transform, newParent = new GameObject("New").transform;
		oldParent.position = new Vector3(10, 0, 0);
		newParent.position = new Vector3(0, 5, 0);
		// Add parents the child to Old first, so Old is the parent that ResetParent must restore.
		ParentHelper child = Add<ParentHelper>("Child", oldParent);
		child.transform.position = new Vector3(1, 2, 3);
		child.transform.rotation = Quaternion.Euler(0, 45, 0);

		child.SetNewParent(newParent);
		Assert.Same(newParent, child.transform.parent);
		Near(new Vector3(1, 2, 3), child.transform.position);
		newParent.position = new Vector3(0, 50, 0);
		// Raising the new parent from y 5 to y 50 carries the child along: 2 + 45 = 47.
		Near(new Vector3(1, 47, 3), child.transform.position);

		child.ResetParent();
		Assert.Same(oldParent, child.transform.parent);
		Near(new Vector3(1, 2, 3), child.transform.position);
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 45, 0), child.transform.rotation) < 0.5f);
	}

	[Fact]
	public void LerpParentHelper_GlidesToTheParentAndBack()
	{
		LerpParentHelper helper = Add<LerpParentHelper>("Helper");
		helper.objectParent = new GameObject("Target").transform;
		helper.objectParent.position = new Vector3(0, 0, 10);
		helper.objectParent.rotation = Quaternion.Euler(0, 90, 0);
		Transform body = new GameObject("Body").transform;
		Transform art = new GameObject("Art").transform;
		art.parent = body;
		art.position = new Vector3(1, 0, 0);

		helper.LerpObjectToNewParent(art);
		// A quarter second in, the object is off any parent and partway along, z between 2 and 8
		// on its way from 0 to 10.
		Engine.RunSeconds(0.25f);
		Assert.Null(art.parent);
		Assert.InRange(art.position.z, 2f, 8f);
		// At 0.6 seconds in all, the glide has ended and the object is parented to the target with
		// its pose.
		Engine.RunSeconds(0.35f);
		Assert.Same(helper.objectParent, art.parent);
		Near(new Vector3(0, 0, 10), art.position);
		Assert.True(Quaternion.Angle(helper.objectParent.rotation, art.rotation) < 0.5f);

		helper.ResetParent();
		Engine.RunSeconds(0.6f);
		Assert.Same(body, art.parent);
		Near(new Vector3(1, 0, 0), art.position);
		Assert.True(Quaternion.Angle(Quaternion.identity, art.rotation) < 0.5f);
	}

	[Fact]
	public void PositionConstraints_FollowTheTruckModel()
	{
		Transform model = null, cab = null;
		PositionConstraint camera = null;
		BlobShadowConstraint shadow = null;
		Engine.Build(() =>
		{
			GameObject player = new GameObject("Player");
			// Kinematic, so moving the player by hand later is not changed by physics.
			player.AddComponent<Rigidbody>().isKinematic = true;
			model = new GameObject("Model").transform;
			model.parent = player.transform;
			cab = new GameObject("Cab").transform;
			cab.parent = model;
			cab.localPosition = new Vector3(0, 2, 1);
			player.AddComponent<Truck>().truckGO = model;
			camera = Add<PositionConstraint>("MinigameCamera");
			camera.targetRoot = player.transform;
			camera.targetPath = "Cab";
			camera.offset = new Vector3(0, 8, -10);
			shadow = Add<BlobShadowConstraint>("BlobShadow");
			shadow.offset = new Vector3(1, 0.05f, 0);
		});
		Engine.Frame();
		// The camera constraint turns itself off on its first frame and is left at the origin.
		Assert.False(camera.enabled);
		Near(Vector3.zero, camera.transform.position);

		camera.enabled = true;
		model.parent.position = new Vector3(5, 3, 5);
		model.parent.rotation = Quaternion.Euler(20, 90, 0);
		Engine.Frame();
		// The offset is added in world space, unrotated by the player's turn.
		Near(cab.position + new Vector3(0, 8, -10), camera.transform.position);
		// With a yaw of 90 the shadow offset (1, 0.05, 0) turns to (0, 0.05, -1), giving x 5 and z
		// 4 from the player's (5,3,5); the height is the offset's 0.05, not the player's 3.
		Near(new Vector3(5, 0.05f, 4), shadow.transform.position);
		// Only the yaw of 90 is kept; the 20 degrees of pitch are dropped.
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0), shadow.transform.rotation) < 0.5f);
	}

	[Fact]
	public void AnimateTextureUV_ScrollsItsOwnMaterialEachFrame()
	{
		MeshRenderer r = null;
		Engine.Build(() =>
		{
			r = Add<MeshRenderer>("Belt");
			r.gameObject.AddComponent<AnimateTextureUV>().speed = 5;
		});
		Engine.RunFrames(10);
		Vector2 offset = r.material.GetTextureOffset("_MainTex");
		// Ten frames at speed 5 scroll the offset to 0.05 along x only.
		Assert.Equal(0.05f, offset.x, 4);
		Assert.Equal(0f, offset.y);
	}

	[Fact]
	public void SmoothRotate_SwingsBetweenTheLimitsAboutItsAxis()
	{
		Transform t = Add<SmoothRotate>("Sign").transform;
		float min = 0, max = 0;
		for (int i = 0; i < 400; i++)
		{
			Engine.Frame();
			// Maps eulerAngles.z from 0..360 into -180..180, so 350 reads as -10.
			float z = t.eulerAngles.z > 180 ? t.eulerAngles.z - 360 : t.eulerAngles.z;
			min = System.Math.Min(min, z);
			max = System.Math.Max(max, z);
			Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, z), t.rotation) < 0.5f);
		}
		// Both extremes start at 0, so the sign must actually reach about +10 and -10 within the
		// 400 frames.
		Assert.InRange(max, 9.9f, 10.5f);
		Assert.InRange(min, -10.5f, -9.9f);
	}

	[Fact]
	public void RenderQueueAndTextColourSetters_ApplyOnStart()
	{
		Material shared = new Material();
		MeshRenderer other = null, tinted = null, tintedChild = null, plain = null, plainChild = null;
		Engine.Build(() =>
		{
			MeshRenderer a = Add<MeshRenderer>("A");
			a.sharedMaterial = shared;
			// Setting the queue through A changes the material it shares with B, so B reads 3100.
			a.gameObject.AddComponent<SetRenderQueueOnAwake>().queue = 3100;
			other = Add<MeshRenderer>("B");
			other.sharedMaterial = shared;

			tinted = Add<MeshRenderer>("Label");
			tinted.gameObject.AddComponent<GUIText>();
			tinted.gameObject.AddComponent<SetGuiTextColor>().renderColor = Color.red;
			tintedChild = Add<MeshRenderer>("Child", tinted.transform);
			plain = Add<MeshRenderer>("Label2");
			plain.gameObject.AddComponent<GUIText>();
			SetGuiTextColor own = plain.gameObject.AddComponent<SetGuiTextColor>();
			own.renderColor = Color.green;
			own.includeChildren = false;
			plainChild = Add<MeshRenderer>("Child2", plain.transform);
		});
		Engine.Frame();
		Assert.Equal(3100, other.sharedMaterial.renderQueue);
		Assert.Equal(Color.red, tinted.material.color);
		// With includeChildren left at its default, the child renderer is tinted as well.
		Assert.Equal(Color.red, tintedChild.material.color);
		Assert.Equal(Color.green, plain.material.color);
		// With includeChildren off, the child keeps its white material.
		Assert.Equal(Color.white, plainChild.material.color);
	}
}
