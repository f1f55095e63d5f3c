using System;

[Serializable]
public class Item
{
    public enum ItemType
    {
        None,
        Auto,
        Rifle,
        Shotgun,
        Pistol,
        Melee,
        Grenade,
        Launcher,
        Medic
    }

    // An empty pocket has no type and an id that no real item has.
    public int itemId = -1;
    public string itemName;
    public ItemType itemType;
    // Reserve rounds of a weapon, or how many of a grenade or medic kit.
    public int itemValue;
    public int currAmo;
    public int maxAmo;
    public int itemDamage;
}
