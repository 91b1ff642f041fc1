/*
 * Base state with empty Enter, Update and Exit hooks for states to override.
 */
using UnityEngine;

public class StateMachine  {

    public StateMachine()
    {
        
    }

    public virtual void Enter() { 
    }

    public virtual void Update(){
		
    }
    public virtual void Exit() { 
    }
}
