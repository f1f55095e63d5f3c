/*
 * Networked explosive that blows up after a timer or, when flagged as a rocket, on contact. Every
 * client spawns the explosion effect locally. Only the owning client finds Player-tagged colliders
 * within 7.5 units and sends each an OnGetDamage RPC carrying the damage and the owner's nickname,
 * then removes the object over the network. The dstr flag, shared by the timer coroutine and the
 * collision handler, keeps a rocket from exploding twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GrenadeController : Photon.MonoBehaviour
{
    /// <summary>
    /// Sent unchanged in every OnGetDamage RPC, whatever the target's distance.
    /// </summary>
    public float damage;
    
    public GameObject explosion;
    
    /// <summary>
    /// When true, any collision triggers the explosion instead of only the timer.
    /// </summary>
    public bool rocket;

    /// <summary>
    /// Seconds Start waits before the timed explosion.
    /// </summary>
    public float delayExplosion;

    private bool dstr;
	// Use this for initialization
    void Start () {
        StartCoroutine(ExplosionDelay());
    }

    IEnumerator ExplosionDelay()
    {
        yield return new WaitForSeconds(delayExplosion);
        // A rocket that has hit something already exploded on impact.
        if (dstr)
            yield break;
        Instantiate(explosion,transform.position,explosion.transform.rotation);
        // Damage and destruction run only on the owner, so each hit is sent once rather than once
        // per client.
        if (this.photonView.isMine)
        {
            var _col = Physics.OverlapSphere(transform.position, 7.5f);
            for (int i = 0; i < _col.Length; i++)
            {
                // Each Player-tagged collider in range gets its own RPC.
                if (_col[i].CompareTag("Player"))
                {
                    _col[i].GetComponent<PhotonView>().RPC("OnGetDamage", PhotonTargets.All,damage, this.photonView.owner.NickName);
                }
            }
            yield return new WaitForSeconds(0.5f);
            
            PhotonNetwork.Destroy(gameObject);
        }
    }
    
    void OnCollisionEnter(Collision other)
    {
        if (rocket)
        {
            Instantiate(explosion,transform.position,explosion.transform.rotation);
            // The rocket is hidden, silenced and made non-colliding rather than destroyed;
            // DestroyDelay removes it later.
            GetComponent<MeshRenderer>().enabled = false;
            GetComponent<AudioSource>().Stop();
            GetComponent<Collider>().enabled = false;
            GetComponentInChildren<ParticleSystem>().Stop();
            // The flag keeps DestroyDelay from being started more than once, and the timed explosion
            // from following the impact's.
            if (!dstr)
            {
                StartCoroutine(DestroyDelay());
                dstr = true;
            }

            if (this.photonView.isMine)
            {
                var _col = Physics.OverlapSphere(transform.position, 7.5f);
                for (int i = 0; i < _col.Length; i++)
                {
                    if (_col[i].CompareTag("Player"))
                    {
                        _col[i].GetComponent<PhotonView>().RPC("OnGetDamage", PhotonTargets.All,damage, this.photonView.owner.NickName);
                    }
                }
            }
        }
    }

    IEnumerator DestroyDelay()
    {
        // After seven seconds the owner destroys the rocket over the network, which removes it on
        // all clients.
        yield return new WaitForSeconds(7);
        if (this.photonView.isMine)
        {
            PhotonNetwork.Destroy(photonView);
        }
    }
}
