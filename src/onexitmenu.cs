/*
 * Animator state behaviour that invokes its onStateEnd UnityEvent, if assigned, each time the
 * animator exits the state it sits on.
 */
using UnityEngine;
using UnityEngine.Events;

public class onexitmenu : StateMachineBehaviour
{
    public StateChecker stateChecker;
    public UnityEvent onStateEnd;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        onStateEnd?.Invoke();
    }
}
