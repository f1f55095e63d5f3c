/*
 * Only carries a grenadeForce value and defines no methods of its own.
 */
using UnityEngine;

public class MoveController : MonoBehaviour
{
    public float grenadeForce;
}
