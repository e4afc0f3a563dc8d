/*
 * Plays interface sounds through FMOD's RuntimeManager. Each public method fires one FMOD event as
 * a one-shot at this object's position, so UI events and other scripts can trigger a sound by
 * method name without holding their own event references. Sounds are fire-and-forget: no handle is
 * kept, nothing is stopped, and calls may overlap freely.
 */
using FMODUnity;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InterfaceSoundHandler : MonoBehaviour
{
    // add sounds here
    [EventRefAttribute]
    public string disconnectSound, youPlacedMarkerSound, otherPlacedMarkerSound, removeMarkerSound, teamMateDownedSound, teamMateRevivedSound, youLoseSound, youWinSound, inventoryDropSound, equipArmorSound, equipAttachmentSound, equipWeaponSound, inventoryPickUpSound, inventoryPutDownSound, joinMatchSound, menuBlipSound, menuBloopSound, reloadUISound;

    public void PlayDisconnectSound()
    {
        // Every method passes the same arguments after the position, so all of these sounds play
        // alike apart from the event.
        RuntimeManager.PlayOneShot(disconnectSound, transform.position, 1f, 1f);
    }

    public void PlayYourMarkerSound()
    {
        RuntimeManager.PlayOneShot(youPlacedMarkerSound, transform.position, 1f, 1f);
    }

    public void PlayOtherMarkerSound()
    {
        RuntimeManager.PlayOneShot(otherPlacedMarkerSound, transform.position, 1f, 1f);
    }

    public void PlayRemoveMarkerSound()
    {
        RuntimeManager.PlayOneShot(removeMarkerSound, transform.position, 1f, 1f);
    }

    public void PlayTeamMateDownSound()
    {
        RuntimeManager.PlayOneShot(teamMateDownedSound, transform.position, 1f, 1f);
    }

    public void PlayTeamMateRevivedSound()
    {
        RuntimeManager.PlayOneShot(teamMateRevivedSound, transform.position, 1f, 1f);
    }

    public void PlayYouLoseSound()
    {
        RuntimeManager.PlayOneShot(youLoseSound, transform.position, 1f, 1f);
    }

    public void PlayYouWinSound()
    {
        RuntimeManager.PlayOneShot(youWinSound, transform.position, 1f, 1f);
    }

    public void PlayInventoryDropSound()
    {
        RuntimeManager.PlayOneShot(inventoryDropSound, transform.position, 1f, 1f);
    }

    public void PlayEquipArmorSound()
    {
        RuntimeManager.PlayOneShot(equipArmorSound, transform.position, 1f, 1f);
    }

    public void PlayEquipAttachmentSound()
    {
        RuntimeManager.PlayOneShot(equipAttachmentSound, transform.position, 1f, 1f);
    }

    public void PlayEquipWeaponSound()
    {
        RuntimeManager.PlayOneShot(equipWeaponSound, transform.position, 1f, 1f);
    }

    public void PlayInventoryPickUpSound()
    {
        RuntimeManager.PlayOneShot(inventoryPickUpSound, transform.position, 1f, 1f);
    }

    public void PlayInventoryPutDownSound()
    {
        RuntimeManager.PlayOneShot(inventoryPutDownSound, transform.position, 1f, 1f);
    }

    public void PlayJoinMatchSound()
    {
        RuntimeManager.PlayOneShot(joinMatchSound, transform.position, 1f, 1f);
    }

    public void PlayMenuBlipSound()
    {
        RuntimeManager.PlayOneShot(menuBlipSound, transform.position, 1f, 1f);
    }

    public void PlayMenuBloopSound()
    {
        // This is the only sound that also logs a message each time it plays.
        Debug.Log("Playing bloop sound");
        RuntimeManager.PlayOneShot(menuBloopSound, transform.position, 1f, 1f);
    }

    public void PlayReloadUISound()
    {
        RuntimeManager.PlayOneShot(reloadUISound, transform.position, 1f, 1f);
    }
}
