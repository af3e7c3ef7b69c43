// Stand-in for the engine (UnityEngine): the peripherals' side of the frame loop (physics, animation, audio, input, caches).
namespace UnityEngine
{
	internal static partial class EngineHooks
	{
		static partial void FixedStep(float dt) => PhysicsWorld.Step(dt);

		static partial void Frame(float dt)
		{
			Animation.Tick(dt);
			AudioSource.Tick(dt);
			Input.EndFrame();
			WWW.WaitInFlight(Engine.FrameTime);
		}

		static partial void ResetState()
		{
			Input.Reset();
			PlayerPrefs.Reset();
			PhysicsWorld.Reset();
			GUIUtility.Reset();
			GUI.buttons.Clear();
			Event.current = new Event();
			Screen.Reset();
			TouchScreenKeyboard.Reset();
			iPhoneSettings.screenCanDarken = true;
		}
	}
}
