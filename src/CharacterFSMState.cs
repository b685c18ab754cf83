/*
 * Adds a typed owner reference to an FSMState, set at construction.
 */
using UnityEngine;

public class CharacterFSMState<T> : FSMState
{
    public T owner;
    public CharacterFSMState(int id,T owner) : base(id)
    {
        this.owner = owner;
    }
}
