/*
 * Drives a projectile: it pushes along its local back axis every frame, is destroyed after DieTime
 * seconds, and is destroyed early on touching the target tag or a wall, while ignoring its own tag
 * and SenderTag.
 */
using UnityEngine;

public class BulletMove : MonoBehaviour
{
    public float speed;
    private Rigidbody RB;
    public float DieTime;
    public string TargetTag;
    public string SenderTag;

    void Start()
    {
        RB = transform.GetComponent<Rigidbody>();
        Destroy(transform.gameObject, DieTime);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.CompareTag(TargetTag))
        {
            Destroy(transform.gameObject);
        }
        else if (other.transform.CompareTag(this.transform.tag) || other.transform.CompareTag(SenderTag))
        {

        }
        else if (other.transform.CompareTag("wall"))
        {
            Destroy(transform.gameObject);
        }
    }
    private void Update()
    {
        // VelocityChange ignores mass, so velocity grows by speed per second.
        RB.AddRelativeForce(Vector3.back * Time.deltaTime * speed, ForceMode.VelocityChange);
    }

}
