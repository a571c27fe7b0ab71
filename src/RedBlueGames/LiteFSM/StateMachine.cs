using System;
using System.Collections.Generic;

namespace RedBlueGames.LiteFSM
{
    /// <summary>
    /// Runs the states that an IStateReflector supplies, keyed by ID. Only the current state
    /// receives Update, FixedUpdate and LateUpdate.
    /// </summary>
    public class StateMachine<T> : IStateMachine<T> where T : struct, IConvertible, IComparable, IFormattable
    {
        private readonly Dictionary<T, IState<T>> states = new Dictionary<T, IState<T>>();
        private IState<T> currentState;

        public StateMachine(IStateReflector<T> reflector, T initialStateID)
        {
            foreach (var state in reflector.GetStates())
            {
                states.Add(state.ID, state);
            }

            // The initial state has no previous one, so it enters from its own ID.
            currentState = states[initialStateID];
            currentState.Enter(initialStateID);
        }

        public void ChangeState(T desiredStateID)
        {
            var nextState = states[desiredStateID];
            currentState.Exit(desiredStateID);
            nextState.Enter(currentState.ID);
            currentState = nextState;
        }

        public void Update()
        {
            currentState.Update();
        }

        public void FixedUpdate()
        {
            currentState.FixedUpdate();
        }

        public void LateUpdate()
        {
            currentState.LateUpdate();
        }
    }
}
