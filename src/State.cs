/*
 * Provides a generic state pattern. State holds an owner and Enter, Update and Exit hooks,
 * StateMachine swaps the current state, and StateBase wraps a machine in a MonoBehaviour that
 * looks up states by enum value.
 */
using System.Collections.Generic;
using UnityEngine;

public class State<T>
{
    protected T owner;

    public State(T owner)
    {
        this.owner = owner;
    }

    public virtual void Enter()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Exit()
    {
    }
}

public class StateBase<T, TEnum> : MonoBehaviour where T : class where TEnum : System.IConvertible
{
    protected StateMachine<T> stateMachine;
    protected List<State<T>> stateList = new List<State<T>>();

    public virtual void ChangeState(TEnum state)
    {
        if (stateMachine == null)
        {
            return;
        }

        // The enum's integer value indexes stateList, so subclasses must fill the list in enum
        // order and create stateMachine; until then these calls do nothing.
        stateMachine.ChangeState(stateList[state.ToInt32(null)]);
    }

    public virtual bool IsCurrentState(TEnum state)
    {
        if (stateMachine == null)
        {
            return false;
        }

        return stateMachine.GetCurrentState == stateList[state.ToInt32(null)];
    }

    protected virtual void Update()
    {
        if (stateMachine != null)
        {
            stateMachine.Update();
        }
    }
}

public class StateMachine<T>
{
    private State<T> currentState;
    public State<T> GetCurrentState { get { return currentState; } }

    public StateMachine()
    {
        this.currentState = null;
    }

    public void ChangeState(State<T> state)
    {
        if (currentState != null)
        {
            currentState.Exit();
        }

        this.currentState = state;
        // Exit runs on the old state before Enter on the new one, even when both are the same
        // state.
        this.currentState.Enter();
    }

    public void Update()
    {
        if (currentState != null)
        {
            currentState.Update();
        }
    }
}
