/*
 * A networked pickup: when the local player enters its trigger, that player takes the item and the
 * pickup is destroyed; SetValue, an RPC, overwrites its counts.
 */
using UnityEngine;

public class PickupController : Photon.MonoBehaviour
{
    public Item item;

    [PunRPC]
    void SetValue(int itemValue, int currAmo)
    {
        item.itemValue = itemValue;
        item.currAmo = currAmo;
    }

    void OnTriggerEnter(Collider other)
    {
        NetworkPlayer player = other.GetComponent<NetworkPlayer>();
        if (player != null && player.photonView.isMine)
        {
            player.GetItem(item);
            PhotonNetwork.Destroy(gameObject);
        }
    }
}
