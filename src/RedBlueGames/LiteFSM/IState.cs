using System;

namespace RedBlueGames.LiteFSM
{
    /// <summary>
    /// Enter and Exit receive the neighbouring state's ID, so a state can act differently per
    /// transition, e.g. Exit(Run) versus Exit(Idle). Only the current state receives Update,
    /// FixedUpdate and LateUpdate. ID must stay fixed for the state's lifetime, because it has to
    /// match its dictionary key.
    /// </summary>
    public interface IState<T> where T : struct, IConvertible, IComparable, IFormattable
    {
        /// <summary>
        /// The ID function returns the "typed ID" of this state object. This typed-ID must
        /// match up with the key that is mapped to the state in the state machine dictionary.
        /// </summary>
        T ID
        {
            get;
        }

        /// <summary>
        /// This function is called when the state machine is first transferred to this state
        /// (for example, the character has been walking and is now starting to run).
        /// </summary>
        void Enter(T prevState);

        /// <summary>
        /// This function is called when the state machine is transferred from this state to
        /// another state (for example, the character has finished running and is now changing
        /// to walking, idling, or even crouching).
        /// </summary>
        void Exit(T nextState);

        /// <summary>
        /// This function is continuously called during the regular Update function (if this state
        /// is the one that is currently selected in the state machine). This is where you would
        /// say perform the actual movement for a walking state, or cycle through the animation
        /// frames for a crouch state.
        /// </summary>
        void Update();

        /// <summary>
        /// This function is continuously called during the FixedUpdate function (if this state
        /// is the one that is currently selected in the state machine). This is similar to the
        /// Update function except that the physic movements are done here instead.
        /// </summary>
        void FixedUpdate();

        /// <summary>
        /// This function is continuously called during the LateUpdate function (if this state
        /// is the one that is currently selected in the state machine). This is similar to the
        /// Update function except that the movements are done here instead.
        /// </summary>
        void LateUpdate();
    }
}
