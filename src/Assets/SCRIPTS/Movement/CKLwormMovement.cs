/*
 * Small enemy that chases the player within 15 units and drains lives while it touches them. It
 * dies to P90, staff or knife damage, or to two zat hits that land within 0.8 seconds. On death it
 * may drop a LivesO or a NaqO and spawns a particle effect. Like Baal, it faces the player each
 * frame, and its Movement is public and acts only when a collider on layer 17 is in range and the
 * game is not paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class CKLwormMovement : MonoBehaviour
{
    /// <summary>
    /// At 50 health, five P90 hits or one staff hit is enough to kill it.
    /// </summary>
    private float Health = 50;
    public ParticleSystem part;
    private Vector3 Goal;
    private Vector3 LookAt;
    public Rigidbody RB;
    public float speed;

    private float ZatTimer = -1;
    private bool Zated;

    public GameObject LivesO;
    public GameObject NaqO;
    public AudioSource WormSound;
    public GameObject LivesCanvas;
    public Slider LivesBar;
    void Start()
    {
        LookAt = transform.position;
        Goal = transform.position;
        transform.GetComponent<Animator>().SetFloat("AnimOffset", Random.Range(0f, 2f));
    }
    private void OnCollisionStay(Collision collision)
    {
        if (collision.transform.CompareTag("Player"))
        {
            // A collision contact and a Player trigger overlap each drain one life per second.
            PLmove.Lives -= Time.deltaTime;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("P90bullet"))
        {
            Health -= 10;
            Destroy(other.gameObject);
        }
        else if (other.CompareTag("ZatBullet") || other.CompareTag("ZatEnm"))
        {
            if (ZatTimer == -1)
            {
                ZatTimer = 0;
                Zated = true;
            }
            else
            {
                if (Zated == true)
                {
                    // Setting health to zero leaves the kill to Update and closes the zat window.
                    Health -= Health;
                    ZatTimer = -1;
                    Zated = false;
                }
            }
            Destroy(other.gameObject);
        }
        else if (other.CompareTag("StaffBullet") || other.CompareTag("StafEnm"))
        {
            Health -= 80;
            Destroy(other.gameObject);
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("knife"))
        {
            Health -= Time.deltaTime * 40;
        }
        else if (other.CompareTag("StaffHit"))
        {
            Health -= Time.deltaTime * 40;
        }

        if (other.CompareTag("Player"))
        {
            PLmove.Lives -= Time.deltaTime;
        }
    }
    void Update()
    {
        LivesBar.value = Health;
        LivesCanvas.transform.rotation = Quaternion.Euler(90, 0, 0);


        // Unlike Baal, the timer advances only while Zated is set.
        if (ZatTimer != -1 && Zated)
        {
            ZatTimer += Time.deltaTime;
        }
        if (ZatTimer > 0.8f)
        {
            ZatTimer = -1;
            Zated = false;
        }

        if (Health <= 0)
        {
            // Random.Range(1, 50) yields 1 to 49, so LivesO drops with odds of 1 in 49. Otherwise
            // a second, independent roll spawns NaqO 48 times in 49, which leaves a small chance
            // of no drop at all.
            if(Random.Range(1, 50) == 4)
            {
                Instantiate(LivesO, transform.position, Quaternion.identity, transform.parent);
            }
            else if (Random.Range(1, 50) != 8)
            {
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
            }

            Instantiate(part, transform.position, Quaternion.Euler(90, 0, 0), transform.parent);
            Destroy(transform.gameObject);
        }
        LookAt = PLmove.PLAYERtr.position;
        LookAt.y = transform.position.y;
        transform.LookAt(LookAt);
        
    }
    public void Movement()
    {
        Goal = transform.position;
        if (Physics.OverlapSphere(transform.position, 15, 1<<17, QueryTriggerInteraction.Ignore).Length > 0 && PLmove.Paused == false)
        {
            Goal = PLmove.PLAYERtr.position;
            // The sound restarts on every Movement call while the player is in range.
            WormSound.Play();
            LivesCanvas.SetActive(true);
        }
        else
        {
            LivesCanvas.SetActive(false);
        }
        // Out of range, the offset is zero, so no force is applied.
        Goal -= transform.position;
        Goal.y = 0;
        RB.AddForce(Goal.normalized * speed, ForceMode.Impulse);
    }
    
}
