/*
 * Wraps up to five optional delegates as one state, identified by an enum-like value type.
 * StateMachine stores states by ID, calls Exit on the old state with the next ID, then Enter on
 * the new state with the previous ID, and forwards the per-frame calls to the current state only.
 * A delegate left null makes that call do nothing.
 */
using System;

namespace RedBlueGames.LiteFSM
{
    /// <summary>
    /// A state made of actions: each call runs the action the state was built with, where one
    /// was given.
    /// </summary>
    public class State<T> : IState<T> where T : struct, IConvertible, IComparable, IFormattable
    {
        private readonly Action<T> enter;
        private readonly Action<T> exit;
        private readonly Action update;
        private readonly Action fixedUpdate;
        private readonly Action lateUpdate;

        public State(T id, Action<T> enter = null, Action<T> exit = null, Action update = null, Action fixedUpdate = null, Action lateUpdate = null)
        {
            ID = id;
            this.enter = enter;
            this.exit = exit;
            this.update = update;
            this.fixedUpdate = fixedUpdate;
            this.lateUpdate = lateUpdate;
        }

        /// <summary>
        /// ID is fixed when the state is built and serves as StateMachine's dictionary key, so two
        /// states sharing an ID make its constructor throw.
        /// </summary>
        public T ID { get; }

        public void Enter(T prevState)
        {
            enter?.Invoke(prevState);
        }

        public void Exit(T nextState)
        {
            exit?.Invoke(nextState);
        }

        public void Update()
        {
            update?.Invoke();
        }

        public void FixedUpdate()
        {
            fixedUpdate?.Invoke();
        }

        public void LateUpdate()
        {
            lateUpdate?.Invoke();
        }
    }
}
