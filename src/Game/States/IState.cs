/*
 * Declares the lifecycle callbacks a game state receives: enter, resume, updates, suspend and
 * exit.
 */
namespace Game.States
{
	public interface IState
	{	
		void OnEnter();
		void OnResume();
		
		void OnUpdate();
		void OnFixedUpdate();
		
		void OnSuspend();
		void OnExit();
	}
}
