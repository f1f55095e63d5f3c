using System.Linq;
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;

// One test for each of the game's jobs, then the rules they rest on. Each builds the example's scene; Alice is
// the own player, Bob a player of another client standing ahead of her.
public class GameTests
{
    Game game;
    NetworkPlayer me;
    NetworkPlayer bob;

    /// <summary>
    /// Places Bob at x 1.5 and z bobDistance. Tests pass 2 or 100 to put him inside or outside a
    /// weapon's reach. The own player is read only after the two frames have run.
    /// </summary>
    void Start(float bobDistance = 10)
    {
        game = GameScene.Build("Alice");
        Engine.Frame();
        Engine.Frame();
        me = game.myPlayer;
        bob = GameScene.JoinOther("Bob", new Vector3(1.5f, 0, bobDistance));
    }

    /// <summary>
    /// Counts every scene object with that name, whether or not it is active. This lets tests check
    /// that an effect was spawned or destroyed.
    /// </summary>
    static int Count(string name) => GameObject.sceneObjects.Count(g => g.name == name);

    /// <summary>
    /// With several matches this returns the one listed last in sceneObjects, for example the
    /// newest "Blood" or "Carbine" drop.
    /// </summary>
    static GameObject Find(string name) => GameObject.sceneObjects.Last(g => g.name == name);

    Animator Anim => me.GetComponent<Animator>();

    /// <summary>
    /// Read this only while hands indexes a pocket; after the last grenade is thrown, hands is -1.
    /// </summary>
    Item Hands => me.pokets[me.hands];

    void Attack() => me.gameObject.SendMessage("Attack");

    /// <summary>
    /// Sends to all clients with "Bob" as the attacker's name, which is what the kill feed shows. A
    /// negative amount heals.
    /// </summary>
    void Hit(NetworkPlayer player, float damage) => player.photonView.RPC("OnGetDamage", PhotonTargets.All, damage, "Bob");

    [Fact]
    public void Spawn()
    {
        Start();
        Assert.True(me.photonView.isMine);
        Assert.Contains(me.gameObject, GameObject.sceneObjects);
        Assert.Equal(new[] { bob }, game.otherPlayersList);
        Assert.False(bob.GetComponent<MoveController>().enabled);
        Assert.True(me.GetComponent<MoveController>().enabled);
    }

    [Fact]
    public void SkinFromPlayerPrefs()
    {
        PlayerPrefs.SetInt("Skin", 1);
        Start();
        Assert.True(me.skins[1].activeSelf);
        Assert.False(me.skins[0].activeSelf);
        Assert.False(bob.skins[1].activeSelf);
    }

    [Fact]
    public void DamageAndHeal()
    {
        Start();
        Hit(me, 30);
        // Full health is 100, so 30 damage leaves 70 and the bar fills to 70/100 = 0.7.
        Assert.Equal(70, me.currHp);
        Assert.Equal(0.7f, game.canvasController.hpBar.fillAmount, 3);
        Assert.Equal("Splat", Find("Blood").GetComponent<AudioSource>().lastPlayed.name);
        // Healing is capped: 70 + 50 would be 120, but health ends at 100.
        Hit(me, -50);
        Assert.Equal(100, me.currHp);
        Assert.Equal(1, Count("Blood"));
    }

    [Fact]
    public void Death()
    {
        Start();
        GameScene.PickUp(me, "Carbine");
        Hit(me, 150);
        Assert.Equal("Carbine", Find("PlayerDrop").GetComponent<StackPickupController>().items.Single().itemName);
        Assert.False(me.GetComponent<MoveController>().enabled);
        Assert.False(game.cameraController.GetComponentInChildren<ProtectCameraFromWallClip>().enabled);
        Assert.True(Anim.GetBool("Death_b"));
        Assert.InRange(Anim.GetInteger("DeathType_int"), 1, 2);
        Assert.Equal("Bob killed Alice\n", game.canvasController.killFeed.text);
        Assert.True(game.canvasController.deathScreen.activeSelf);
        Hit(me, 10);
        // 150 damage left -50; the further 10 is ignored, so a dead player takes no more damage.
        Assert.Equal(-50, me.currHp);
        Engine.Run(3.5f);
        Assert.DoesNotContain(me.gameObject, GameObject.sceneObjects);
    }

    [Fact]
    public void DeathWithEmptyPocketsDropsNothing()
    {
        Start();
        Hit(me, 100);
        Assert.Equal(0, Count("PlayerDrop"));
    }

    [Fact]
    public void GunFire()
    {
        Start();
        GameScene.PickUp(me, "Carbine");
        Attack();
        // One carbine hit takes 20 of Bob's 100, and the magazine goes from 30 to 29.
        Assert.Equal(80, bob.currHp);
        Assert.Equal(29, Hands.currAmo);
        Assert.Equal("Carbine 29/60", game.canvasController.slots[0].text);
        // A shot that hits a player leaves no bullet hole.
        Assert.Equal(0, Count("BulletHole"));
        bob.transform.position = new Vector3(1.5f, 0, 500);
        // The wall is a sphere of the default 0.5 radius. With Bob moved to z 500, the wall is
        // what the second shot hits, leaving one hole.
        new GameObject("Wall").AddComponent<Collider>().transform.position = new Vector3(1.5f, 2, 20);
        Attack();
        Assert.Equal(1, Count("BulletHole"));
    }

    [Fact]
    public void ShotgunReachesOnly70()
    {
        Start(100);
        GameScene.PickUp(me, "Shotgun");
        Attack();
        // At distance 100 the shotgun does no damage. The carbine, switched to below, still takes
        // 20.
        Assert.Equal(100, bob.currHp);
        Assert.Equal(7, Hands.currAmo);
        GameScene.PickUp(me, "Carbine");
        me.ChangeWeapon(1);
        Attack();
        Assert.Equal(80, bob.currHp);
    }

    [Fact]
    public void EmptyMagazineReloadsFromReserveAndNoRoundsStopShooting()
    {
        Start();
        GameScene.PickUp(me, "Carbine");
        Hands.currAmo = 1;
        Anim.SetBool("Shoot_b", true);
        // This shot fires the last round, so Bob drops to 80 and the reload starts.
        Attack();
        Assert.True(Anim.GetBool("Reload_b"));
        Assert.Equal("Reload", game.GetComponent<AudioSource>().lastPlayed.name);
        Hands.itemValue = 0;
        // With no rounds in the magazine or reserve, this attack does not fire. Shoot_b is cleared
        // and Bob stays at 80.
        Attack();
        Assert.Equal(0, Hands.currAmo);
        Assert.False(Anim.GetBool("Shoot_b"));
        Assert.Equal(80, bob.currHp);
    }

    [Fact]
    public void MeleeHitsOthersNearTheChestAndSparesTheAttacker()
    {
        Start(2);
        NetworkPlayer far = GameScene.JoinOther("Carol", new Vector3(0, 0, 6));
        GameScene.PickUp(me, "Knife");
        Attack();
        // Bob at distance 2 loses 35. Carol at distance 6 and the attacker keep full health.
        Assert.Equal(65, bob.currHp);
        Assert.Equal(100, far.currHp);
        Assert.Equal(100, me.currHp);
    }

    [Fact]
    public void GrenadeThrowAndTheLastOneEmptiesPocketAndHands()
    {
        Start();
        GameScene.PickUp(me, "Grenade");
        Assert.Equal(4, me.hands);
        me.GetComponent<MoveController>().grenadeForce = 10;
        game.canvasController.medicBar.fillAmount = 0.5f;
        Attack();
        // A grenadeForce of 10 gives the thrown grenade a forward speed above 5. The force and the
        // medic bar, which shows the charge, are then reset to 0.
        Assert.True(Find("LoadGrenade").GetComponent<Rigidbody>().velocity.z > 5);
        Assert.Equal(0, me.GetComponent<MoveController>().grenadeForce);
        Assert.Equal(0, game.canvasController.medicBar.fillAmount);
        // One pickup gives two grenades, so one is left after the first throw.
        Assert.Equal(1, me.pokets[4].itemValue);
        Attack();
        Assert.Equal(2, Count("LoadGrenade"));
        Assert.Equal(Item.ItemType.None, me.pokets[4].itemType);
        Assert.Equal(-1, me.hands);
        Assert.False(me.handsWeapons[16].activeSelf);
    }

    [Fact]
    public void RocketLauncher()
    {
        Start();
        GameScene.PickUp(me, "Launcher");
        Attack();
        Transform rocket = Find("Rocket").transform;
        // The rocket starts at the launcher's muzzle, facing within about 8 degrees of the
        // camera's forward direction (dot product above 0.99).
        Assert.Equal(me.wSettings[17].gun.position, rocket.position);
        Assert.True(Vector3.Dot(rocket.forward, Camera.main.transform.forward) > 0.99f);
        Assert.True(rocket.GetComponent<Rigidbody>().velocity.z > 10);
        Assert.Equal(0, Hands.currAmo);
        Attack();
        // The launcher holds one round, so the second attack fires nothing.
        Assert.Equal(1, Count("Rocket"));
        Assert.Equal(0, Hands.currAmo);
        me.gameObject.SendMessage("ReloadAmo");
        // Reloading moves one round from a reserve of 2, leaving 1.
        Assert.Equal(1, Hands.currAmo);
        Assert.Equal(1, Hands.itemValue);
    }

    [Fact]
    public void ShotEffects()
    {
        Start();
        GameScene.PickUp(me, "Knife");
        Attack();
        Assert.Equal("Swing", me.GetComponent<AudioSource>().lastPlayed.name);
        Assert.Equal(0, Count("MuzzleFlash"));
        GameScene.PickUp(me, "Pistol");
        me.ChangeWeapon(2);
        Attack();
        Assert.Equal("PistolShot", Find("MuzzleFlash").GetComponent<AudioSource>().lastPlayed.name);
    }

    [Fact]
    public void Reload()
    {
        Start();
        GameScene.PickUp(me, "Carbine");
        Hands.currAmo = 27;
        me.OnReload();
        Assert.True(Anim.GetBool("Reload_b"));
        Assert.Equal("Reload", game.GetComponent<AudioSource>().lastPlayed.name);
        me.gameObject.SendMessage("ReloadAmo");
        // Reloading fills the magazine from the reserve: 27 + 3 = 30, and 60 - 3 = 57.
        Assert.Equal(30, Hands.currAmo);
        Assert.Equal(57, Hands.itemValue);
        Assert.False(Anim.GetBool("Reload_b"));
        Hands.currAmo = 27;
        Hands.itemValue = 2;
        me.ReloadAmo();
        // With only 2 in reserve, the magazine gets 27 + 2 = 29 and the reserve empties.
        Assert.Equal(29, Hands.currAmo);
        Assert.Equal(0, Hands.itemValue);
    }

    [Fact]
    public void PickUpFillsEachPocket()
    {
        Start();
        foreach (string item in new[] { "Carbine", "Shotgun", "Pistol", "Knife", "Grenade", "Medkit", "Carbine", "Grenade" })
            GameScene.PickUp(me, item);
        Assert.Equal(new[] { "Carbine", "Shotgun", "Pistol", "Knife", "Grenade", "Medkit" }, me.pokets.Select(p => p.itemName));
        // Picking up a second carbine adds its 60 reserve rounds to the first (60 + 60 = 120), and
        // two grenade pickups give 2 + 2 = 4. No new pockets are used.
        Assert.Equal(120, me.pokets[0].itemValue);
        Assert.Equal(4, me.pokets[4].itemValue);
        Assert.Equal(0, me.hands);
        Assert.Equal(2, Anim.GetInteger("WeaponType_int"));
        Assert.True(me.handsWeapons[0].activeSelf);
        // Pockets 1 to 4 show their item's model. Pocket 0 is held, so its model is in the hands
        // instead.
        Assert.Equal(4, Enumerable.Range(1, 4).Count(i => me.poketsPos[i].GetChild(0).name == me.pokets[i].itemName + "Model"));
        // Picked-up objects are removed from the scene.
        Assert.Equal(0, Count("Carbine") + Count("Grenade"));
    }

    [Fact]
    public void FullSlotDropsTheHeldWeaponWithItsRounds()
    {
        Start();
        GameScene.PickUp(me, "Carbine");
        GameScene.PickUp(me, "Shotgun");
        Attack();
        GameScene.PickUp(me, "Sniper");
        // Pocket 0 is taken, so the sniper replaces the carbine. The dropped carbine keeps its 29
        // rounds after the shot and its 60 in reserve.
        Assert.Equal("Sniper", me.pokets[0].itemName);
        Assert.Equal(5, Anim.GetInteger("WeaponType_int"));
        Item dropped = Find("Carbine").GetComponent<PickupController>().item;
        Assert.Equal(29, dropped.currAmo);
        Assert.Equal(60, dropped.itemValue);
    }

    [Fact]
    public void PickedUpStackGivesBackEveryItem()
    {
        Start();
        foreach (string item in new[] { "Carbine", "Pistol", "Grenade" })
            GameScene.PickUp(me, item);
        GameObject drop = PhotonNetwork.Instantiate("PlayerDrop", Vector3.zero, Quaternion.identity, 0);
        drop.GetComponent<StackPickupController>().GetItems(me.pokets);
        // Touching the drop as another client's player leaves it in place. Only the own player
        // collects it.
        drop.SendMessage("OnTriggerEnter", bob.GetComponent<Collider>());
        Assert.Equal(1, Count("PlayerDrop"));
        drop.SendMessage("OnTriggerEnter", me.GetComponent<Collider>());
        Assert.Equal(0, Count("PlayerDrop"));
        // The drop holds a copy of the pockets, so collecting it doubles each stack: 60 to 120, 24
        // to 48 and 2 to 4.
        Assert.Equal(120, me.pokets[0].itemValue);
        Assert.Equal(48, me.pokets[2].itemValue);
        Assert.Equal(4, me.pokets[4].itemValue);
    }

    [Fact]
    public void ChangeWeapon()
    {
        Start();
        GameScene.PickUp(me, "Carbine");
        GameScene.PickUp(me, "Pistol");
        me.ChangeWeapon(2);
        Assert.Equal(2, me.hands);
        Assert.Equal(1, Anim.GetInteger("WeaponType_int"));
        Assert.True(me.handsWeapons[2].activeSelf);
        Assert.False(me.handsWeapons[0].activeSelf);
        Assert.Equal("CarbineModel", me.poketsPos[0].GetChild(0).name);
        Assert.Equal(0, me.poketsPos[2].childCount);
    }

    [Fact]
    public void Footsteps()
    {
        Start();
        me.gameObject.SendMessage("PlaySteps");
        Assert.StartsWith("Step", me.GetComponent<AudioSource>().lastPlayed.name);
    }

    [Fact]
    public void GrenadeBlastDamagesOnlyFromTheOwnersCopy()
    {
        Start();
        PhotonNetwork.Instantiate("LoadGrenade", bob.transform.position, Quaternion.identity, 0);
        PhotonNetwork.Instantiate("LoadGrenade", me.transform.position, Quaternion.identity, 0, bob.photonView.owner);
        // Grenades explode between 2.5 and 3.5 s after being spawned.
        Engine.Run(2.5f);
        Assert.Equal(0, Count("Explosion"));
        Engine.Run(1);
        Assert.Equal(2, Count("Explosion"));
        // Only the grenade the own client owns deals damage, so Bob loses 60. The copy owned by
        // Bob's client leaves Alice at 100.
        Assert.Equal(40, bob.currHp);
        Assert.Equal(100, me.currHp);
        Engine.Run(0.5f);
        Assert.Equal(1, Count("LoadGrenade"));
    }

    [Fact]
    public void RocketImpact()
    {
        Start();
        GameObject rocket = PhotonNetwork.Instantiate("Rocket", bob.transform.position, Quaternion.identity, 0);
        Engine.Run(4);
        rocket.SendMessage("OnCollisionEnter", new Collision());
        Assert.Equal(1, Count("Explosion"));
        Assert.Equal(0, bob.currHp);
        Assert.False(rocket.GetComponent<MeshRenderer>().enabled);
        Assert.False(rocket.GetComponent<AudioSource>().isPlaying);
        Assert.False(rocket.GetComponent<Collider>().enabled);
        Assert.True(rocket.GetComponentInChildren<ParticleSystem>().isStopped);
        bob.currHp = 100;
        // After impact the rocket deals no further damage. It is removed between 6.5 and 7.5 s
        // after the impact.
        Engine.Run(6.5f);
        Assert.Equal(100, bob.currHp);
        Assert.Equal(1, Count("Rocket"));
        Engine.Run(1);
        Assert.Equal(0, Count("Rocket"));
    }

    [Fact]
    public void ParticleDestroyerRemovesAStoppedEffect()
    {
        Start();
        Hit(bob, 10);
        Engine.Run(0.5f);
        // The blood effect from the hit on Bob is still there at 0.5 s and is gone by 1.5 s.
        Assert.Equal(1, Count("Blood"));
        Engine.Run(1);
        Assert.Equal(0, Count("Blood"));
    }

    [Fact]
    public void Rotator()
    {
        // No game scene is needed here, only a clean engine.
        Engine.Reset();
        Rotator rotator = new GameObject().AddComponent<Rotator>();
        rotator.direction = Vector3.up;
        rotator.speed = 90;
        Engine.Run(1);
        // At 90 degrees per second for 1 s, the rotation about y reaches 90, checked to one
        // decimal place.
        Assert.Equal(90, rotator.transform.eulerAngles.y, 1);
    }
}
