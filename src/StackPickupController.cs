/*
 * A dropped pile: GetItems keeps references to the non-empty pockets it is given, and when the
 * local player enters the trigger, that player receives each of them before the pile is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class StackPickupController : Photon.MonoBehaviour
{
    public List<Item> items = new List<Item>();

    public void GetItems(Item[] pokets)
    {
        for (int i = 0; i < pokets.Length; i++)
        {
            if (pokets[i].itemType != Item.ItemType.None)
                items.Add(pokets[i]);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        NetworkPlayer player = other.GetComponent<NetworkPlayer>();
        if (player != null && player.photonView.isMine)
        {
            for (int i = 0; i < items.Count; i++)
                player.GetItem(items[i]);
            PhotonNetwork.Destroy(gameObject);
        }
    }
}
