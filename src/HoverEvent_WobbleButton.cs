/*
 * Adds hover-driven scale wobble to a button when the object wakes. It adds a HoverEvent and a
 * ScaleShake, copies this component's tuning into the shake, and wires events: hover enter sets
 * the high scale, hover exit sets the low scale, and a click adds a force. The object must already
 * have a Button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class HoverEvent_WobbleButton : MonoBehaviour
{

    public float min = 1f, max = 1.1f;

    public float spring = 1, drag = 1, force = -0.1f;

    private void Awake()
    {
        HoverEvent h = gameObject.AddComponent<HoverEvent>();
        ScaleShake s = gameObject.AddComponent<ScaleShake>();
        Button button = GetComponent<Button>();

        s.spring = spring;
        s.drag = drag;
        s.forceToAdd = force;
        s.highToSet = max;
        s.lowToSet = min;
        // The wobble ignores time scale, so it still runs in paused menus.
        s.useTimeScale = false;

        UnityEvent e = new UnityEvent();
        e.AddListener(new UnityAction(s.SetHigh));
        h.enterEvent = e;

        UnityEvent e2 = new UnityEvent();
        e2.AddListener(new UnityAction(s.SetLow));
        h.exitEvent = e2;

        button.onClick.AddListener(new UnityAction(s.AddForce));
    }
}
