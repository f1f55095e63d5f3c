// The start: does the engine's part. It builds the scene, runs frames so that Game.Start spawns the own
// player, lets a player of another client appear and plays one short exchange, printing what happens.
using System;
using UnityEngine;

PlayerPrefs.SetInt("Skin", 1);
Game game = GameScene.Build("Alice");
Engine.Frame();
Engine.Frame();
NetworkPlayer me = game.myPlayer;
Console.WriteLine($"Alice spawns with {me.currHp} HP, skin 1 shown: {me.skins[1].activeSelf}");

NetworkPlayer bob = GameScene.JoinOther("Bob", new Vector3(1.5f, 0, 10));
Console.WriteLine($"Bob appears 10 m ahead; other players: {game.otherPlayersList.Count}");

GameScene.PickUp(me, "Carbine");
Console.WriteLine($"Alice picks up a carbine: pocket 0 \"{game.canvasController.slots[0].text}\", in hands {me.hands}");

for (int i = 0; i < 3; i++)
    me.gameObject.SendMessage("Attack");
Console.WriteLine($"Alice fires 3 rounds at Bob: Bob has {bob.currHp} HP, pocket 0 \"{game.canvasController.slots[0].text}\"");

me.photonView.RPC("OnGetDamage", PhotonTargets.All, 100f, bob.photonView.owner.NickName);
Console.WriteLine($"Bob's grenade blast hits Alice: {me.currHp} HP, death screen: {game.canvasController.deathScreen.activeSelf}");
Console.Write("Kill feed: " + game.canvasController.killFeed.text);

Engine.Run(3.1f);
Console.WriteLine($"3 s later Alice's player is removed: {!GameObject.sceneObjects.Contains(me.gameObject)}");
