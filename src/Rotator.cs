using UnityEngine;

public class Rotator : MonoBehaviour
{
    public Vector3 direction;
    public float speed;

    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Rotates by direction times speed degrees per second in local space.
        transform.Rotate(direction * speed * Time.deltaTime);
	}
}
