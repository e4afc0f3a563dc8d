/*
 * Fires inputEvent when keyCode is pressed; Call lets other code fire it too.
 */
using UnityEngine;
using UnityEngine.Events;

public class InputEvent : MonoBehaviour
{
    public KeyCode keyCode;
    public UnityEvent inputEvent;

    void Start()
    {

    }

    public void Call()
    {
        inputEvent.Invoke();
    }

    void Update()
    {
        if (Input.GetKeyDown(keyCode))
            Call();
    }
}
