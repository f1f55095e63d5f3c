/*
 * Runs one networked player avatar: it sets up the owning and remote copies, applies damage, fires
 * whatever is in hand, reloads, takes in pickups and switches weapons. The inventory state is
 * shared by every method: pokets holds one Item per slot, hands indexes the slot in hand (-1 for
 * none), and currWeaponId is the itemId last shown in hand. Only the owning copy
 * (photonView.isMine) changes inventory or health outcomes and sends RPCs; ShowOrHideItem and
 * OnGetDamage run on every client so all copies show the same models and health. Start must run
 * first, because it fills gameController and, on the owner only, anim.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NetworkPlayer : Photon.MonoBehaviour
{
    /// <summary>
    /// Whatever is set in the Inspector is replaced in Start by the object tagged GameController.
    /// </summary>
    [HideInInspector]
    public Game gameController;

    /// <summary>
    /// Slot index into pokets of the item in hand, or -1 for empty hands; Attack and ReloadAmo
    /// index pokets[hands] directly, so they assume a real slot is held.
    /// </summary>
    public int hands;

    /// <summary>
    /// Slot layout kept by GetItem: 0 and 1 hold long guns (Auto, Rifle, Launcher, Shotgun and any
    /// other type), 2 pistol, 3 melee, 4 grenades, 5 medic; an empty slot has itemType None.
    /// </summary>
    public Item[] pokets;

    /// <summary>
    /// One mount per slot; ShowOrHideItem parents a copy of weaponModels[itemId] under it, and on
    /// hide it destroys child 0.
    /// </summary>
    public Transform[] poketsPos;
    /// <summary>
    /// Indexed by itemId, not by slot.
    /// </summary>
    public GameObject[] weaponModels;
    public GameObject[] handsWeapons;
    public GameObject blood;

    /// <summary>
    /// Clip pools; each play picks one at random.
    /// </summary>
    public AudioClip[] splatFx;
    public AudioClip[] melleFx;
    public AudioClip[] steps;

    /// <summary>
    /// Indexed by itemId through currWeaponId or pokets[hands].itemId; supplies the muzzle
    /// transform, fire sound and muzzle effect.
    /// </summary>
    public List<WeaponSettings> wSettings = new List<WeaponSettings>();

    /// <summary>
    /// Negative damage raises it, and only the owner's copy is clamped back to 100.
    /// </summary>
    public float currHp = 100;
    public GameObject[] skins;
    /// <summary>
    /// Set whenever ShowOrHideItem shows a model in hand; hiding does not clear it, so it keeps the
    /// last id shown.
    /// </summary>
    private int currWeaponId = -1;

    private AudioSource asource;

    void Start()
    {
        // Needs exactly one GameController-tagged object that carries a Game component.
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<Game>();
        asource = GetComponent<AudioSource>();

        if (photonView.isMine)
        {
            // Owner setup; the skin RPC is buffered so players who join later also activate this
            // skin, and the PlayerPrefs value is 0 when no Skin key is stored.
            gameController.MyPlayerSearch(this, gameObject);
            anim = GetComponent<Animator>();
            photonView.RPC("SetMySkin", PhotonTargets.AllBuffered, PlayerPrefs.GetInt("Skin"));
            gameController.canvasController.UpdateSlots();
        }
        else
        {
            // Remote copies give up local movement control and are registered with the controller;
            // Attack refuses to fire while that list is empty.
            GetComponent<MoveController>().enabled = false;
            gameController.AddOtherPlayer(this);
        }
    }
    /// <summary>
    /// Runs on every client; it only switches on skins[id] and turns no other skin off.
    /// </summary>
    [PunRPC]
    void SetMySkin(int id)
    {
        skins[id].SetActive(true);
    }

    /// <summary>
    /// Sent to all clients, so every copy subtracts the same damage. Example: dmg 25 at 100 gives
    /// 75; dmg -30 at 90 gives 120 and skips the blood, then the owner clamps to 100.
    /// </summary>
    [PunRPC]
    public void OnGetDamage(float dmg, string fromPlayerId)
    {
        // A dead player ignores every later hit or heal, so death runs once.
        if (currHp <= 0)
            return;
        currHp -= dmg;
        if (dmg > -1)
        {
            GameObject bl = Instantiate(blood, transform.position + Vector3.up * 1.5f, transform.rotation);
            bl.GetComponent<AudioSource>().PlayOneShot(splatFx[Random.Range(0, splatFx.Length)]);
        }

        if (photonView.isMine)
        {
            gameController.canvasController.UpdateHpBar(currHp);
            if (currHp <= 0)
            {
                // Finds the first non-empty slot, spawns one networked drop holding the whole
                // pokets array, then stops; a player with no items leaves no drop.
                for (int i = 0; i < pokets.Length; i++)
                {
                    if (pokets[i].itemType != Item.ItemType.None)
                    {
                        GameObject drop = PhotonNetwork.Instantiate("PlayerDrop", transform.position + transform.forward,
                            transform.rotation, 0);
                        drop.GetComponent<StackPickupController>().GetItems(pokets);
                        break;
                    }
                }
                GetComponent<MoveController>().enabled = false;
                gameController.cameraController.GetComponentInChildren<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().enabled = false;

                // The integer Random.Range excludes its upper bound, so the death animation is 1
                // or 2.
                anim.SetInteger("DeathType_int", Random.Range(1, 3));
                anim.SetBool("Death_b", true);

                // The kill message carries the killer's nickname (from the damage RPC) and this
                // player's own name.
                gameController.photonView.RPC("KillMessage", PhotonTargets.All, fromPlayerId, PhotonNetwork.player.NickName);
                gameController.canvasController.OnDie();
                // Waits 3 seconds so the death animation and UI can play before the controller
                // handles the death.
                StartCoroutine(DieDelay(fromPlayerId));
            }
            else if (currHp > 100)
                currHp = 100;
        }

    }

    /// <summary>
    /// Passes the killer's nickname on to Game.DieMyPlayer after the delay.
    /// </summary>
    IEnumerator DieDelay(string id)
    {
        yield return new WaitForSeconds(3f);
        gameController.DieMyPlayer(id);
        
    }

    /// <summary>
    /// The owner branch picks a fire mode from the held item: itemId below 16 is a hitscan gun,
    /// then Melee, Grenade and Launcher. The effect block at the end runs on any copy that calls
    /// this.
    /// </summary>
    public void Attack()
    {
        if (photonView.isMine)
        {
            // With no opponents, or while dead, it stops the shoot animation instead of firing.
            if(gameController.otherPlayersList.Count <= 0 || currHp <= 0)
            {
                anim.SetBool("Shoot_b", false);
                return;
            }

            // Empty magazine: itemValue is the reserve ammo, so it reloads when any reserve is
            // left and stops shooting otherwise.
            if ((pokets[hands].itemId < 16 || pokets[hands].itemType == Item.ItemType.Launcher) && pokets[hands].currAmo <= 0)
            {
                if (pokets[hands].itemValue > 0)
                    OnReload();
                else
                    anim.SetBool("Shoot_b", false);
                return;
            }

            if (pokets[hands].itemId < 16)
            {
                float dist = 0;
                if (pokets[hands].itemType == Item.ItemType.Shotgun)
                {
                    dist = 70;
                }
                else
                {
                    dist = 350;
                }

                // Aims through the screen centre, where the crosshair is.
                Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
                RaycastHit hit;

                // The mask ~(1 << 24) hits every layer except layer 24.
                if (Physics.Raycast(ray.origin, ray.direction, out hit, dist, ~(1 << 24)))
                {
                    Debug.DrawLine(wSettings[pokets[hands].itemId].gun.position - wSettings[pokets[hands].itemId].gun.forward, hit.point, Color.red, 3f);
                    RaycastHit hit2;
                    // A second line runs from one unit behind the muzzle to the aim point, so a
                    // wall between the gun and the target takes the hit instead of the target.
                    if (Physics.Linecast(wSettings[pokets[hands].itemId].gun.position - wSettings[pokets[hands].itemId].gun.forward, hit.point, out hit2, ~(1 << 24)))
                    {
                        if (hit2.collider.CompareTag("Player"))
                        {
                            // Own colliders are skipped so a shooter cannot damage itself.
                            if (hit2.collider.gameObject != gameObject)
                            {
                                hit2.collider.GetComponent<PhotonView>().RPC("OnGetDamage", PhotonTargets.All,
                                    (float)pokets[hands].itemDamage, photonView.owner.NickName);
                            }
                        }
                        else
                        {
                            Debug.DrawRay(hit.point, hit.normal, Color.green, 5f);

                            PhotonNetwork.Instantiate("BulletHole", hit2.point, Quaternion.LookRotation(hit2.normal), 0);
                        }
                    }

                }
                // Ammo is spent whether or not anything was hit; when the magazine reaches 0 it
                // reloads at once or stops firing.
                pokets[hands].currAmo--;
                if (pokets[hands].currAmo == 0)
                {
                    if (pokets[hands].itemValue > 0)
                    {
                        OnReload();
                    }
                    else
                    {
                        anim.SetBool("Shoot_b", false);
                    }
                }
            }
            else if (pokets[hands].itemType == Item.ItemType.Melee)
            {

                // Hits every Player-tagged collider within 2.5 units of a point 2 units above the
                // feet, except colliders owned by this client.
                Collider[] players = Physics.OverlapSphere(transform.position + Vector3.up * 2, 2.5f);
                for (int i = 0; i < players.Length; i++)
                {
                    if (players[i].CompareTag("Player"))
                    {
                        if (!players[i].GetComponent<PhotonView>().isMine)
                            players[i].GetComponent<PhotonView>().RPC("OnGetDamage", PhotonTargets.All,
                                (float)pokets[hands].itemDamage, photonView.owner.NickName);
                    }
                }
               
            }
            else if (pokets[hands].itemType == Item.ItemType.Grenade)
            {
                anim.SetBool("Shoot_b", false);
                // The throw direction is the aim ray plus half a unit up, scaled by the force
                // charged in MoveController; the force and the UI bar then reset to 0 for the next
                // throw.
                GameObject gr = PhotonNetwork.Instantiate("LoadGrenade", transform.position + Vector3.up * 2.5f + transform.right / 2, Quaternion.identity, 0);
                gr.GetComponent<Rigidbody>().AddForce((Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0)).direction + Vector3.up * .5f) * GetComponent<MoveController>().grenadeForce, ForceMode.Impulse);
                GetComponent<MoveController>().grenadeForce = 0;
                gameController.canvasController.medicBar.fillAmount = 0;
                pokets[hands].itemValue--;
                // When the last grenade is thrown, the hand model is hidden, the slot is emptied
                // and hands becomes -1.
                if (pokets[hands].itemValue == 0)
                {
                    anim.SetInteger("WeaponType_int", 0);
                    photonView.RPC("ShowOrHideItem", PhotonTargets.All, pokets[hands].itemId, 4, false, true);
                    pokets[hands] = new Item();
                    hands = -1;
                }
            }
            else if (pokets[hands].itemType == Item.ItemType.Launcher)
            {
                Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));

                Quaternion rot = Quaternion.LookRotation(ray.direction);
                // The rocket spawns at the muzzle of currWeaponId, so a model must have been shown
                // in hand before firing.
                GameObject rocket = PhotonNetwork.Instantiate("Rocket", wSettings[currWeaponId].gun.position, rot, 0);
                rocket.GetComponent<Rigidbody>().AddForce(rocket.transform.forward * 1000);
                pokets[hands].currAmo--;
                // After every shot it starts a reload if reserve remains and none is already
                // running.
                if (pokets[hands].itemValue > 0)
                {
                    if(!anim.GetBool("Reload_b"))
                        OnReload();
                }
                else
                {
                    anim.SetBool("Shoot_b", false);
                }
            }
            gameController.canvasController.UpdateSlots();
        }
        if (currWeaponId > -1)
        {
            // Ids 18 to 21 play a melee sound; any other weapon plays its muzzle effect if it has
            // one.
            if (currWeaponId > 17 && currWeaponId < 22)
            {
                GetComponent<AudioSource>().PlayOneShot(melleFx[Random.Range(0, melleFx.Length)]);
            }
            else if (wSettings[currWeaponId].explosion != null)
            {
                // The effect copies the gun's rotation with 90 degrees taken off the y angle.
                GameObject ef = Instantiate(wSettings[currWeaponId].explosion, wSettings[currWeaponId].gun.position, Quaternion.Euler(new Vector3(wSettings[currWeaponId].gun.eulerAngles.x, wSettings[currWeaponId].gun.eulerAngles.y - 90, wSettings[currWeaponId].gun.eulerAngles.z)));
                ef.GetComponent<AudioSource>().PlayOneShot(wSettings[currWeaponId].audioFx);
            }
        }
    }

    /// <summary>
    /// Moves reserve (itemValue) into the magazine. Example: maxAmo 30, currAmo 10, itemValue 50
    /// needs 20, so itemValue becomes 30 and currAmo 30; with itemValue 15 the magazine ends at 25
    /// and the reserve at 0.
    /// </summary>
    public void ReloadAmo()
    {
        if (photonView.isMine)
        {
            if (pokets[hands].itemValue > pokets[hands].maxAmo - pokets[hands].currAmo)
            {
                pokets[hands].itemValue -= pokets[hands].maxAmo - pokets[hands].currAmo;
                pokets[hands].currAmo = pokets[hands].maxAmo;
            }
            else
            {
                pokets[hands].currAmo += pokets[hands].itemValue;
                pokets[hands].itemValue = 0;
            }
            // Clearing Reload_b ends the reload, and OnReload and ChangeWeapon check that flag.
            anim.SetBool("Reload_b", false);
            gameController.canvasController.UpdateSlots();
        }
    }

    /// <summary>
    /// Only starts a reload by setting Reload_b and playing audio; the ammo moves later in
    /// ReloadAmo. Nothing happens with empty hands, no reserve, a full magazine, a grenade or melee
    /// item, or a reload already running.
    /// </summary>
    public void OnReload()
    {
        if(hands > -1 && pokets[hands].itemValue > 0 && pokets[hands].currAmo != pokets[hands].maxAmo
            && pokets[hands].itemType != Item.ItemType.Grenade
            && pokets[hands].itemType != Item.ItemType.Melee && !anim.GetBool("Reload_b"))
        {
            anim.SetBool("Reload_b", true);
            gameController.ReloadAudio();
        }
    }

    /// <summary>
    /// Sorts a pickup into its fixed slot. Matching stackables add to the stored count, and a free
    /// slot is filled. A full slot drops its old item as a networked pickup that keeps its reserve
    /// and magazine, then takes the new item. An item lands in hand only when hands were empty or
    /// the replaced slot was the one held.
    /// </summary>
    public void GetItem(Item item)
    {
        if (item.itemType == Item.ItemType.Grenade)
        {
            // Grenades stack in slot 4; the hand or pocket model is shown on every pickup, even
            // when only the count grows.
            if (pokets[4].itemType == Item.ItemType.None)
            {
                pokets[4] = item;
            }
            else
                pokets[4].itemValue += item.itemValue;

            if (hands == -1)
            {
              
                photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 4, true, true);
                hands = 4;
                anim.SetInteger("WeaponType_int", 10);
            }
            else
            {
                photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 4, true, false);
            }
        }
        else if (item.itemType == Item.ItemType.Pistol)
        {
            // The same pistol id only adds its reserve ammo.
            if (pokets[2].itemId == item.itemId)
            {
                pokets[2].itemValue += item.itemValue;
            }
            else
            {
                if (pokets[2].itemType == Item.ItemType.None)
                {
                    pokets[2] = item;
                    if (hands == -1)
                    {
                        photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 2, true, true);
                        hands = 2;
                        anim.SetInteger("WeaponType_int", 1);
                    }
                    else
                    {
                        photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 2, true, false);
                    }
                }
                else
                {
                    if (hands == 2)
                    {
                        anim.SetTrigger("DropWeapon");
                        photonView.RPC("ShowOrHideItem", PhotonTargets.All, pokets[2].itemId, 2, false, true);
                        // The dropped gun spawns 2 units ahead and 1 up; SetValue passes its
                        // reserve and magazine so the ammo is not lost.
                        GameObject gun = PhotonNetwork.Instantiate(pokets[2].itemName, transform.position + transform.forward * 2 + Vector3.up, transform.rotation, 0);
                        gun.GetComponent<PhotonView>().RPC("SetValue", PhotonTargets.All, pokets[2].itemValue, pokets[2].currAmo);
                        pokets[2] = item;
                        photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 2, true, true);
                    }
                    else
                    {
                        photonView.RPC("ShowOrHideItem", PhotonTargets.All, pokets[2].itemId, 2, false, false);
                        GameObject gun = PhotonNetwork.Instantiate(pokets[2].itemName, transform.position + transform.forward * 2 + Vector3.up, transform.rotation, 0);
                        gun.GetComponent<PhotonView>().RPC("SetValue", PhotonTargets.All, pokets[2].itemValue, pokets[2].currAmo);
                        pokets[2] = item;
                        photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 2, true, false);
                    }
                }
            }
        }
        else if(item.itemType == Item.ItemType.Melee)
        {
            // Melee has no same-id merge, so picking up a second melee item always swaps out the
            // first.
            if (pokets[3].itemType == Item.ItemType.None)
            {
                pokets[3] = item;
                if (hands == -1)
                {
                    photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 3, true, true);
                    hands = 3;
                    anim.SetInteger("WeaponType_int", 0);
                }
                else
                {
                    photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 3, true, false);
                }
            }
            else
            {
                if (hands == 3)
                {
                    anim.SetTrigger("DropWeapon");
                    photonView.RPC("ShowOrHideItem", PhotonTargets.All, pokets[3].itemId, 3, false, true);
                    GameObject gun = PhotonNetwork.Instantiate(pokets[3].itemName, transform.position + transform.forward * 2 + Vector3.up, transform.rotation, 0);
                    gun.GetComponent<PhotonView>().RPC("SetValue", PhotonTargets.All, pokets[3].itemValue, pokets[3].currAmo);
                    pokets[3] = item;
                    photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 3, true, true);
                }
                else
                {
                    photonView.RPC("ShowOrHideItem", PhotonTargets.All, pokets[3].itemId, 3, false, false);
                    GameObject gun = PhotonNetwork.Instantiate(pokets[3].itemName, transform.position + transform.forward * 2 + Vector3.up, transform.rotation, 0);
                    gun.GetComponent<PhotonView>().RPC("SetValue", PhotonTargets.All, pokets[3].itemValue, pokets[3].currAmo);
                    pokets[3] = item;
                    photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 3, true, false);
                }
            }
        }else if(item.itemType == Item.ItemType.Medic)
        {
            // Medic items only stack in slot 5 and get no visible model.
            if (pokets[5].itemType == Item.ItemType.None)
            {
                pokets[5] = item;
            }
            else
                pokets[5].itemValue += item.itemValue;
        }
        else if (pokets[0].itemId == item.itemId)
        {
            pokets[0].itemValue += item.itemValue;
        }
        else if (pokets[1].itemId == item.itemId)
        {
            pokets[1].itemValue += item.itemValue;
        }
        else if (pokets[0].itemType == Item.ItemType.None)
        {
            pokets[0] = item;
            if (hands == -1)
            {
                photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 0, true, true); hands = 0;
                // Long-gun animation types: Auto 2, Rifle 5, Launcher 8, Shotgun 4; any other type
                // leaves the previous value.
                if (item.itemType == Item.ItemType.Auto)
                {
                    anim.SetInteger("WeaponType_int", 2);
                }
                else if (item.itemType == Item.ItemType.Rifle)
                {
                    anim.SetInteger("WeaponType_int", 5);
                }
                else if (item.itemType == Item.ItemType.Launcher)
                {
                    anim.SetInteger("WeaponType_int", 8);
                }
                else if (item.itemType == Item.ItemType.Shotgun)
                {
                    anim.SetInteger("WeaponType_int", 4);
                }
            }
            else
            {
                photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 0, true, false);
            }
            
        }
        else if (pokets[1].itemType == Item.ItemType.None)
        {
            pokets[1] = item;
            if (hands == -1)
            {
                photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 1, true, true);
                hands = 1;
                if (item.itemType == Item.ItemType.Auto)
                {
                    anim.SetInteger("WeaponType_int", 2);
                }
                else if (item.itemType == Item.ItemType.Rifle)
                {
                    anim.SetInteger("WeaponType_int", 5);
                }
                else if (item.itemType == Item.ItemType.Launcher)
                {
                    anim.SetInteger("WeaponType_int", 8);
                }
                else if (item.itemType == Item.ItemType.Shotgun)
                {
                    anim.SetInteger("WeaponType_int", 4);
                }
            }
            else
            {
                photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 1, true, false);
            }
        }
        else if (hands == 0)
        {
            anim.SetTrigger("DropWeapon");
            photonView.RPC("ShowOrHideItem", PhotonTargets.All, pokets[0].itemId, 0, false, true);
            GameObject gun = PhotonNetwork.Instantiate(pokets[0].itemName, transform.position + transform.forward * 2 + Vector3.up, transform.rotation, 0);
            gun.GetComponent<PhotonView>().RPC("SetValue", PhotonTargets.All, pokets[0].itemValue, pokets[0].currAmo);
            pokets[0] = item;
            if (item.itemType == Item.ItemType.Auto)
            {
                anim.SetInteger("WeaponType_int", 2);
            }
            else if (item.itemType == Item.ItemType.Rifle)
            {
                anim.SetInteger("WeaponType_int", 5);
            }
            else if (item.itemType == Item.ItemType.Launcher)
            {
                anim.SetInteger("WeaponType_int", 8);
            }
            else if (item.itemType == Item.ItemType.Shotgun)
            {
                anim.SetInteger("WeaponType_int", 4);
            }
            photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 0, true, true);
        }
        else if (hands == 1)
        {
            anim.SetTrigger("DropWeapon");
            photonView.RPC("ShowOrHideItem", PhotonTargets.All, pokets[1].itemId, 1, false, true);
            GameObject gun = PhotonNetwork.Instantiate(pokets[1].itemName, transform.position + transform.forward * 2 + Vector3.up, transform.rotation, 0);
            gun.GetComponent<PhotonView>().RPC("SetValue", PhotonTargets.All, pokets[1].itemValue, pokets[1].currAmo);
            pokets[1] = item;
            if (item.itemType == Item.ItemType.Auto)
            {
                anim.SetInteger("WeaponType_int", 2);
            }
            else if (item.itemType == Item.ItemType.Rifle)
            {
                anim.SetInteger("WeaponType_int", 5);
            }
            else if (item.itemType == Item.ItemType.Launcher)
            {
                anim.SetInteger("WeaponType_int", 8);
            }
            else if (item.itemType == Item.ItemType.Shotgun)
            {
                anim.SetInteger("WeaponType_int", 4);
            }
            // ShowOrHideItem ignores the slot argument when inHands is true, so passing 0 here
            // still shows the new model in hand.
            photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 0, true, true);
        }
        else
        {
            // With a pistol, melee, grenade or nothing in hand, slot 0 is swapped only in the
            // pocket.
            photonView.RPC("ShowOrHideItem", PhotonTargets.All, pokets[0].itemId, 0, false, false);
            GameObject gun = PhotonNetwork.Instantiate(pokets[0].itemName, transform.position + transform.forward * 2 + Vector3.up, transform.rotation, 0);
            gun.GetComponent<PhotonView>().RPC("SetValue", PhotonTargets.All, pokets[0].itemValue, pokets[0].currAmo);
            pokets[0] = item;
            photonView.RPC("ShowOrHideItem", PhotonTargets.All, item.itemId, 0, true, false);
        }
        gameController.canvasController.UpdateSlots();
    }

    /// <summary>
    /// Refused while shooting or reloading. The current item's hand model is hidden and shown in
    /// its pocket, hands moves to the new slot, then that slot's model moves from pocket to hand.
    /// </summary>
    public void ChangeWeapon(int poket)
    {
        if(!anim.GetBool("Shoot_b") && !anim.GetBool("Reload_b"))
        {
            // Melee and grenade slots skip the drop animation and only zero the movement speed.
            if (hands != 3 && hands != 4)
            {
                anim.SetTrigger("DropWeapon");
            }
            else
            {
                anim.SetFloat("Speed_f", 0);
                
            }
            if (hands > -1)
            {
                photonView.RPC("ShowOrHideItem", PhotonTargets.All, pokets[hands].itemId, hands, false, true);
                photonView.RPC("ShowOrHideItem", PhotonTargets.All, pokets[hands].itemId, hands, true, false);
            }
            hands = poket;
            // Animation types by slot: pistol 1, long guns by item type, grenade 10, and 0 for
            // melee or medic.
            if (hands == 2)
            {
                anim.SetInteger("WeaponType_int", 1);
            }
            else if (hands == 0 || hands == 1)
            {
                if (pokets[hands].itemType == Item.ItemType.Auto)
                {
                    anim.SetInteger("WeaponType_int", 2);
                }
                else if (pokets[hands].itemType == Item.ItemType.Rifle)
                {
                    anim.SetInteger("WeaponType_int", 5);
                }
                else if (pokets[hands].itemType == Item.ItemType.Launcher)
                {
                    anim.SetInteger("WeaponType_int", 8);
                }
                else if (pokets[hands].itemType == Item.ItemType.Shotgun)
                {
                    anim.SetInteger("WeaponType_int", 4);
                }
            }
            else if (hands == 4)
            {
                anim.SetInteger("WeaponType_int", 10);
            }
            else
            {
                anim.SetInteger("WeaponType_int", 0);
            }
            // Showing in hand sets currWeaponId, which Attack then uses for effects and the rocket
            // muzzle.
            photonView.RPC("ShowOrHideItem", PhotonTargets.All, pokets[poket].itemId, poket, true, true);
            photonView.RPC("ShowOrHideItem", PhotonTargets.All, pokets[poket].itemId, poket, false, false);
        }
    }

    /// <summary>
    /// Only assigned on the owning copy in Start.
    /// </summary>
    private Animator anim;

    /// <summary>
    /// Plays a random step clip on the AudioSource cached in Start.
    /// </summary>
    public void PlaySteps()
    {
        asource.PlayOneShot(steps[Random.Range(0, steps.Length)]);
    }

    /// <summary>
    /// Runs on every client so all copies match. The slot argument is used only for pocket models.
    /// </summary>
    [PunRPC]
    public void ShowOrHideItem(int itemId, int poket, bool show, bool inHands)
    {
        if (inHands)
        {
            handsWeapons[itemId].SetActive(show);
            if (show)
                currWeaponId = itemId;
        }
        else
        {
            if (show)
            {
                // A false worldPositionStays places the copy at the mount's local origin and
                // orientation.
                Instantiate(weaponModels[itemId], poketsPos[poket], false);
            }
            else
            {
                // Removes the first child of the slot's mount, so that mount should hold only the
                // slot's model.
                Destroy(poketsPos[poket].GetChild(0).gameObject);
            }
        }
    }
}
