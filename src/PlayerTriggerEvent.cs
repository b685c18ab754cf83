/*
 * Relays trigger contacts on the player object to PlayerManager: entering reports the collider,
 * and every exit reports null, clearing the target.
 */
using UnityEngine;

public class PlayerTriggerEvent : MonoBehaviour
{
    public PlayerManager playerManager;
    private void OnTriggerEnter(Collider collider)
    {
        playerManager.SetCurrentCollider(collider);
    }

    private void OnTriggerExit(Collider collider)
    {
        playerManager.SetCurrentCollider(null);
    }

    private void OnTriggerStay(Collider collider)
    {
    }
}
