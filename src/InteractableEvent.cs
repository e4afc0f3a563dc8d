/*
 * An interactable whose prompt shows the current interact binding and which can be limited to one
 * use.
 */
using UnityEngine;

public class InteractableEvent : Interactable
{
    public string promt;

    public bool oneUse = true;
    bool hasBeenUsed = false;

    public void Start()
    {
        // promt is a format string; a {0} in it is replaced by the current interact key binds.
        PromptText = string.Format(promt, TABGInput.PlayerActions.GetCurrentBinds(TABGInput.PlayerActions.Instance.m_Interact));
    }

    public override void Interact()
    {
        if (hasBeenUsed && oneUse)
            return;

        // Set even when oneUse is false, so turning oneUse on later blocks further use at once.
        hasBeenUsed = true;
        base.Interact();
    }

    public override void LookAt()
    {
        base.LookAt();
    }

    public override void LookAtEnter()
    {
        base.LookAtEnter();
    }

    public override void LookAtExit()
    {
        base.LookAtExit();
    }
}
