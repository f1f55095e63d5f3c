// Stand-in for Photon PUN (classic): PhotonNetwork, PhotonView, PhotonPlayer, PhotonTargets, PunRPC and
// Photon.MonoBehaviour. No server: one process holds every client's objects, so a networked object exists
// once, its owner tells whose it is, and an RPC calls the [PunRPC] methods of the view's object at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }
}

public class PhotonPlayer
{
    public string NickName;

    public PhotonPlayer(string nickName) => NickName = nickName;
}

public enum PhotonTargets
{
    All,
    AllBuffered
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    public PhotonPlayer owner { get; internal set; }

    public bool isMine => owner == PhotonNetwork.player;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters) =>
        gameObject.Invoke(methodName, parameters, typeof(PunRPC));
}

public static class PhotonNetwork
{
    public static PhotonPlayer player = new PhotonPlayer("");

    // The prefabs that Instantiate finds by name, as PUN finds them in the Resources folder.
    public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    // Builds the prefab for its owner: the local player unless another client's object appears.
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, PhotonPlayer owner = null)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefabs[prefabName], position, rotation);
        go.GetComponent<PhotonView>().owner = owner ?? player;
        return go;
    }

    public static void Destroy(GameObject go) => UnityEngine.Object.Destroy(go);

    public static void Destroy(PhotonView view) => Destroy(view.gameObject);
}
