/*
 * Mirrors the local player on the HUD: slots from the pockets of Game's myPlayer, HP as a 0–1
 * fill, and the death screen on OnDie.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasController : MonoBehaviour
{
    public Image medicBar;
    public Image hpBar;
    public Text[] slots;
    public Text killFeed;
    public GameObject deathScreen;

    public void UpdateSlots()
    {
        NetworkPlayer player = GameObject.FindGameObjectWithTag("GameController").GetComponent<Game>().myPlayer;
        for (int i = 0; i < slots.Length; i++)
        {
            Item item = player.pokets[i];
            // Example: a Carbine pocket with currAmo 30 and itemValue 60 shows "Carbine 30/60",
            // and a pocket of type None shows an empty string.
            slots[i].text = item.itemType == Item.ItemType.None ? "" : item.itemName + " " + item.currAmo + "/" + item.itemValue;
        }
    }

    public void UpdateHpBar(float hp)
    {
        hpBar.fillAmount = hp / 100;
    }

    public void OnDie()
    {
        deathScreen.SetActive(true);
    }
}
