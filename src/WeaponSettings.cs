/*
 * Per-weapon serialized data: muzzle transform, fire sound and muzzle effect prefab.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponSettings
{
    public Transform gun;
    public AudioClip audioFx;
    public GameObject explosion;
    AudioSource asource;
}
