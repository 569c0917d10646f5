/*
 * Implements a generic finite state machine whose transitions are registered per source state.
 * ChangeState looks up the current state's list, moves to the target and raises StateChanged with
 * the old and new states and the transition used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
	public class FSMStateChangedArgs<TState, TTransition> : EventArgs
	{
		public TState PreviousState { get; private set; }
		public TState CurrentState { get; private set; }
		public TTransition Transition { get; private set; }

		public FSMStateChangedArgs(TState previousState, TState currentState, TTransition transition)
		{
			PreviousState = previousState;
			CurrentState = currentState;
			Transition = transition;
		}
	}

	/// <summary>
	/// A state machine that moves only along the transitions added for the current state; any other
	/// transition is ignored with a warning.
	/// </summary>
	public class FSM<TState, TTransition>
	{
		public class TransitionDefinition
		{
			public TTransition Transition { get; private set; }
			public TState Target { get; private set; }

			public TransitionDefinition(TTransition transition, TState target)
			{
				Transition = transition;
				Target = target;
			}
		}

		/// <summary>
		/// Holds, for each source state, the transitions added for it in order. A state without an
		/// entry accepts no transition.
		/// </summary>
		private readonly Dictionary<TState, List<TransitionDefinition>> transitions = new Dictionary<TState, List<TransitionDefinition>>();

		public event EventHandler<FSMStateChangedArgs<TState, TTransition>> StateChanged;

		public TState CurrentState { get; private set; }
		public TState PreviousState { get; private set; }

		public FSM(TState initialState)
		{
			CurrentState = PreviousState = initialState;
		}

		public TransitionDefinition CreateTransition(TTransition transition, TState target)
		{
			return new TransitionDefinition(transition, target);
		}

		public void AddTransitions(TState state, TransitionDefinition[] definitions)
		{
			if (!transitions.ContainsKey(state))
				transitions[state] = new List<TransitionDefinition>();
			// Lists are appended, so adding transitions for a state twice keeps both sets. If a
			// transition repeats, Find picks the one added first.
			transitions[state].AddRange(definitions);
		}

		public void ChangeState(TTransition transition)
		{
			List<TransitionDefinition> definitions;
			// For example, if Idle is given Shoot to Moving, ChangeState(Shoot) from Idle moves to
			// Moving with Idle as the previous state. Calling Shoot again from Moving logs a
			// warning and changes nothing.
			var definition = transitions.TryGetValue(CurrentState, out definitions)
				? definitions.Find(d => EqualityComparer<TTransition>.Default.Equals(d.Transition, transition))
				: null;
			if (definition == null)
			{
				Debug.LogWarning("No transition " + transition + " from state " + CurrentState);
				return;
			}
			// A target equal to the current state still counts as a change and raises the event.
			// Both properties are set before the handlers see them.
			PreviousState = CurrentState;
			CurrentState = definition.Target;
			if (StateChanged != null)
				StateChanged(this, new FSMStateChangedArgs<TState, TTransition>(PreviousState, CurrentState, transition));
		}
	}
}
