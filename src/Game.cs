/*
 * Holds the match state on the scene's controller object. Start spawns the local player at
 * spawnPoint through the network. MyPlayerSearch records the player and object it is given as the
 * local ones, and AddOtherPlayer collects the rest. DieMyPlayer destroys the local player's object
 * and clears the reference. KillMessage, an RPC, appends a line to the kill feed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Game : Photon.MonoBehaviour
{
    public CanvasController canvasController;
    public GameObject cameraController;
    public Transform spawnPoint;
    public AudioClip reloadFx;

    public List<NetworkPlayer> otherPlayersList = new List<NetworkPlayer>();
    [HideInInspector]
    public NetworkPlayer myPlayer;
    private GameObject myPlayerObject;

    void Start()
    {
        PhotonNetwork.Instantiate("Player", spawnPoint.position, spawnPoint.rotation, 0);
    }

    public void MyPlayerSearch(NetworkPlayer player, GameObject playerObject)
    {
        myPlayer = player;
        myPlayerObject = playerObject;
    }

    public void AddOtherPlayer(NetworkPlayer player)
    {
        otherPlayersList.Add(player);
    }

    public void DieMyPlayer(string killerId)
    {
        PhotonNetwork.Destroy(myPlayerObject);
        myPlayer = null;
    }

    public void ReloadAudio()
    {
        GetComponent<AudioSource>().PlayOneShot(reloadFx);
    }

    [PunRPC]
    void KillMessage(string killer, string victim)
    {
        canvasController.killFeed.text += killer + " killed " + victim + "\n";
    }
}
