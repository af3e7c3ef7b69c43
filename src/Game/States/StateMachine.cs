/*
 * Keeps a stack of IState objects in which only the top one receives OnUpdate and OnFixedUpdate.
 * Pushing suspends the previous top, and popping exits the top and resumes the one below.
 */
using System.Collections.Generic;

namespace Game.States
{	
	public class StateMachine 
	{
		
		public bool IsActive 
		{ 
			get; 
			private set;
		}
		
		Stack<IState> States;
		
		public StateMachine()
		{

			States = new Stack<IState>();

			IsActive = true;	
		}
		
		public void PushState(IState newState)
		{
			if (States.Count > 0)
			{
				IState oldState = States.Peek();
				if (oldState != null) oldState.OnSuspend();
			}

			newState.OnEnter();
			
			States.Push(newState);
		}
		
		/// <summary>
		/// Every stacked state gets OnExit, top first, before the new one enters, so no OnSuspend
		/// or OnResume fires during the swap.
		/// </summary>
		public void SetState(IState newState)
		{

			// Clear out all the states
			while (States.Count > 0)
			{
				IState state = States.Pop();
				if (state != null) 
				{
					state.OnExit();
					state = null;
				}
			}
			
			// Add the new state

			PushState(newState);
		}
		
		public void PopState()
		{
			// Deal with the current state first
			if (States.Count > 0)
			{

				IState state = States.Pop();
				if (state != null) 
				{
					state.OnExit();
					state = null;
				}
			}
			
		// If there is any state stored, resume it
			if (States.Count > 0)
			{
				IState oldState = States.Peek();
				if (oldState != null) oldState.OnResume();
			}
			else
			{
				// IsActive turns false once a pop leaves the stack empty, and nothing in this
				// class sets it back to true.
				IsActive = false;
			}
		}

		public void Update()
		{

			if (States.Count > 0)
			{
				IState state = States.Peek();
				if (state != null) state.OnUpdate();
			}
		}
		
		public void FixedUpdate()
		{
			if (States.Count > 0)
			{
				IState state = States.Peek();
				if (state != null) state.OnFixedUpdate();
			}
		}
	}
}
