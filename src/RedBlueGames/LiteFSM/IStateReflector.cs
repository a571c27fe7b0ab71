/*
 * Contract for returning the State<T> objects of one ID type.
 */
using System;

namespace RedBlueGames.LiteFSM
{
    public interface IStateReflector<T> where T : struct, IConvertible, IComparable, IFormattable
    {
        State<T>[] GetStates();
    }
}
