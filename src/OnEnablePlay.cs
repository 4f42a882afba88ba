/*
 * Invokes the UnityEvent set in the inspector each time this object is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnEnablePlay : MonoBehaviour
{
    public EnableEvent OnEnableThis;
    [System.Serializable]
    public class EnableEvent : UnityEvent { }

    void OnEnable()
    {
        OnEnableThis.Invoke();
    }
}
