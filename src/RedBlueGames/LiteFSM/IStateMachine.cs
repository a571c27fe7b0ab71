/*
 * Contract for a state machine whose states are keyed by an enum-like struct ID.
 */
using System;

namespace RedBlueGames.LiteFSM
{
    public interface IStateMachine<T> where T : struct, IConvertible, IComparable, IFormattable
    {
        void ChangeState(T desiredStateID);
        
        void Update();

        void FixedUpdate();
    }
}
