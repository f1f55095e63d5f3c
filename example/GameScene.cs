// The engine's part of the start: registers the prefabs that the scripts instantiate and builds what the
// game's scene holds. Art is a blank placeholder: empty objects and clips with a name.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public static class GameScene
{
    // The pickups: itemId, itemName, itemType, itemValue, currAmo, maxAmo, itemDamage.
    static readonly Item[] items =
    {
        NewItem(0, "Carbine", Item.ItemType.Auto, 60, 30, 30, 20),
        NewItem(1, "Shotgun", Item.ItemType.Shotgun, 16, 8, 8, 50),
        NewItem(2, "Pistol", Item.ItemType.Pistol, 24, 12, 12, 15),
        NewItem(3, "Sniper", Item.ItemType.Rifle, 10, 5, 5, 90),
        NewItem(16, "Grenade", Item.ItemType.Grenade, 2, 0, 0, 0),
        NewItem(17, "Launcher", Item.ItemType.Launcher, 2, 1, 1, 0),
        NewItem(18, "Knife", Item.ItemType.Melee, 0, 0, 0, 35),
        NewItem(22, "Medkit", Item.ItemType.Medic, 1, 0, 0, 0),
    };

    /// <summary>
    /// Build indexes the player's 23-slot arrays by itemId, so every id in the table must lie in
    /// 0–22; the ids used are 0–3, 16–18 and 22, and the slots between them get no weapon object.
    /// </summary>
    static Item NewItem(int id, string name, Item.ItemType type, int value, int currAmo, int maxAmo, int damage) =>
        new Item { itemId = id, itemName = name, itemType = type, itemValue = value, currAmo = currAmo, maxAmo = maxAmo, itemDamage = damage };

    public static Game Build(string nickName)
    {
        // The scene list and the clock are cleared before anything is made, so a repeated build
        // does not keep the last run's objects.
        Engine.Reset();
        PhotonNetwork.prefabs.Clear();
        // isMine compares owners by reference, so objects instantiated without an owner are local,
        // while one given any other PhotonPlayer, even with the same nickname, is not.
        PhotonNetwork.player = new PhotonPlayer(nickName);

        GameObject muzzle = Effect("MuzzleFlash", 0.2f);
        foreach (Item item in items)
        {
            GameObject pickup = Prefab(item.itemName, typeof(Collider));
            // Instantiate clones [Serializable] values, so each pickup in the scene carries its
            // own copy of the table Item, and SetValue changes only that copy.
            pickup.AddComponent<PickupController>().item = item;
        }
        Prefab("PlayerDrop", typeof(Collider), typeof(StackPickupController));
        Prefab("BulletHole");
        GameObject grenade = Prefab("LoadGrenade", typeof(Rigidbody));
        GrenadeController g = grenade.AddComponent<GrenadeController>();
        g.damage = 60;
        g.delayExplosion = 3;
        g.explosion = Effect("Explosion", 2);
        GameObject rocket = Prefab("Rocket", typeof(Rigidbody), typeof(MeshRenderer), typeof(Collider));
        rocket.AddComponent<AudioSource>().isPlaying = true;
        Child(rocket, "Trail", true).AddComponent<ParticleSystem>().duration = 60;
        GrenadeController r = rocket.AddComponent<GrenadeController>();
        r.rocket = true;
        r.damage = 100;
        r.delayExplosion = 10;
        // The rocket reuses the grenade's explosion template; it lies outside both hierarchies, so
        // every grenade and rocket copy refers to that one object.
        r.explosion = g.explosion;

        GameObject player = Prefab("Player", typeof(AudioSource), typeof(Animator), typeof(MoveController));
        player.tag = "Player";
        Collider body = player.AddComponent<Collider>();
        body.center = Vector3.up * 1.5f;
        body.radius = 1;
        NetworkPlayer p = player.AddComponent<NetworkPlayer>();
        p.hands = -1;
        p.pokets = new Item[6];
        p.poketsPos = new Transform[6];
        // Six pockets, one per HUD slot: UpdateSlots indexes pokets up to the slot count, so this
        // must not fall below the six Text slots. Each fresh Item has type None and id -1.
        for (int i = 0; i < 6; i++)
        {
            p.pokets[i] = new Item();
            p.poketsPos[i] = Child(player, "Pocket" + i, true).transform;
        }
        p.skins = new[] { Child(player, "Skin0", false), Child(player, "Skin1", false) };
        p.handsWeapons = new GameObject[23];
        p.weaponModels = new GameObject[23];
        // 23 settings, so the highest id, 22 for the Medkit, is a valid index; ids without an item
        // keep a blank WeaponSettings.
        for (int i = 0; i < 23; i++)
            p.wSettings.Add(new WeaponSettings());
        foreach (Item item in items)
        {
            GameObject inHands = Child(player, item.itemName + "InHands", false);
            inHands.transform.localPosition = new Vector3(0.3f, 1.5f, 0.5f);
            p.handsWeapons[item.itemId] = inHands;
            // The model is a separate object outside the scene, not a child, so every player copy
            // points at this one object, while the in-hands children are remapped to each copy's
            // own children.
            p.weaponModels[item.itemId] = new GameObject(item.itemName + "Model").Remove();
            p.wSettings[item.itemId].gun = inHands.transform;
            p.wSettings[item.itemId].audioFx = Clip(item.itemName + "Shot");
            // Ids below 16 (0–3 here) and the Launcher (17) get the muzzle flash; Grenade (16),
            // Knife (18) and Medkit (22) get none.
            if (item.itemId < 16 || item.itemType == Item.ItemType.Launcher)
                p.wSettings[item.itemId].explosion = muzzle;
        }
        p.blood = Effect("Blood", 1);
        p.splatFx = new[] { Clip("Splat") };
        p.melleFx = new[] { Clip("Swing") };
        p.steps = new[] { Clip("Step0"), Clip("Step1") };

        var controller = new GameObject("GameController") { tag = "GameController" };
        // Game's photonView is looked up on this object, so RPCs such as KillMessage need this
        // view; ReloadAudio likewise needs the AudioSource added next.
        controller.AddComponent<PhotonView>();
        controller.AddComponent<AudioSource>();
        Game game = controller.AddComponent<Game>();
        game.reloadFx = Clip("Reload");
        game.spawnPoint = new GameObject("SpawnPoint").transform;

        var canvas = new GameObject("Canvas");
        CanvasController ui = game.canvasController = canvas.AddComponent<CanvasController>();
        ui.medicBar = canvas.AddComponent<Image>();
        ui.hpBar = canvas.AddComponent<Image>();
        ui.slots = new Text[6];
        for (int i = 0; i < 6; i++)
            ui.slots[i] = canvas.AddComponent<Text>();
        ui.killFeed = canvas.AddComponent<Text>();
        ui.deathScreen = Child(canvas, "DeathScreen", false);

        game.cameraController = new GameObject("CameraRig");
        game.cameraController.AddComponent<ProtectCameraFromWallClip>();
        // It is active and tagged MainCamera, so Camera.main finds it, and with a zero local
        // position it sits at the rig's (1.5, 2, -3).
        GameObject cam = Child(game.cameraController, "Main Camera", true);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        game.cameraController.transform.position = new Vector3(1.5f, 2, -3);
        // myPlayer is still null here. The first frame runs Game.Start, and the Player that Start
        // instantiates joins the scene after that frame's script list was taken, so the Player's
        // own scripts start only on the next frame.
        return game;
    }

    // A player of another client appears, as PUN builds it when that client instantiates it.
    public static NetworkPlayer JoinOther(string nickName, Vector3 position)
    {
        GameObject other = PhotonNetwork.Instantiate("Player", position, Quaternion.identity, 0, new PhotonPlayer(nickName));
        // One frame runs the new player's Start and Update before the caller reads its
        // NetworkPlayer; the fresh PhotonPlayer makes it remote.
        Engine.Frame();
        return other.GetComponent<NetworkPlayer>();
    }

    // A pickup of the item appears at the player, who runs into it.
    public static void PickUp(NetworkPlayer player, string itemName)
    {
        GameObject pickup = PhotonNetwork.Instantiate(itemName, player.transform.position, Quaternion.identity, 0);
        pickup.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
    }

    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = new GameObject(name).Remove();
        // PhotonNetwork.Instantiate sets the owner on the copy's PhotonView, so every prefab needs
        // one; a repeated name replaces the earlier prefab.
        go.AddComponent<PhotonView>();
        foreach (Type type in components)
            go.AddComponent(type);
        PhotonNetwork.prefabs[name] = go;
        return go;
    }

    static GameObject Effect(string name, float duration)
    {
        GameObject go = new GameObject(name).Remove();
        go.AddComponent<ParticleSystem>().duration = duration;
        go.AddComponent<ParticleDestroyer>();
        go.AddComponent<AudioSource>();
        return go;
    }

    static GameObject Child(GameObject parent, string name, bool active)
    {
        var child = new GameObject(name) { activeSelf = active };
        child.transform.SetParent(parent.transform, false);
        // Remove on a prefab only walks the children it has at that time, so children added later
        // are taken out here, or they would run as scene objects. Children of scene objects, such
        // as the canvas's death screen, stay in.
        if (!GameObject.sceneObjects.Contains(parent))
            child.Remove();
        return child;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };
}
