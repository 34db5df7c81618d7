/*
 * Drives a melee slime. While a layer-17 collider lies within 15 units and the game is unpaused,
 * Movement pushes it toward the player with an impulse and plays its sound. Hits lower its Health
 * of 200, and touching it drains the player's lives. Update destroys it with a particle effect and
 * usually a pickup once Health reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlimeMovement : MonoBehaviour
{
    public float speed;
    private Vector3 Goal;
    public Rigidbody RB;
    public ParticleSystem part;

    private float Health = 200f;
    private bool Zated;
    private float ZatTimer = -1;
    public GameObject LivesO;
    public GameObject NaqO;
    public AudioSource SlimeSound;
    public GameObject LivesCanvas;
    public Slider LivesBar;

    // Start is called before the first frame update
    void Start()
    {
        Goal = transform.position;
        GetComponent<Animator>().SetFloat("AnimOffset", Random.Range(0.0f, 2.0f));
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("P90bullet"))
        {
            Health -=30f;
            Destroy(other.gameObject);
        }
        else if(other.CompareTag("ZatBullet") || other.CompareTag("ZatEnm"))
        {
            // Enemy-fired zat shots count as well. A second hit inside the 0.8 s window zeroes
            // Health and closes the window at once.
            if(ZatTimer == -1)
            {
                ZatTimer = 0;
                Zated = true;
            }
            else if (Zated)
            {
                Health -= Health;
                ZatTimer = -1f;
                Zated = false;
            }
            Destroy(other.gameObject);
        }
        else if(other.CompareTag("StaffBullet") || other.CompareTag("StafEnm"))
        {
            Health -=80f;
            Destroy(other.gameObject);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("knife"))
        {
            Health -= Time.deltaTime * 40f;
        }
        else if (other.CompareTag("StaffHit"))
        {
            Health -= Time.deltaTime * 40f;
        }
        
    }

    private void OnCollisionStay(Collision collision)
    {
        if(collision.transform.CompareTag("Player"))
        {
            // Physics callbacks run on the fixed step, where Time.deltaTime is the fixed step, so
            // contact drains about one life per second.
            PLmove.Lives -= Time.deltaTime;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
        LivesBar.value = Health;

        // The window advances only while Zated is set. Both values are set together on the first
        // hit.
        if (ZatTimer != -1 && Zated)
        {
            ZatTimer += Time.deltaTime;
        }

        if(ZatTimer > 0.8)
        {
            ZatTimer = -1f;
            Zated = false;
        }

        if(Health <=0)
        {
            // A life drops one time in 13. Otherwise a fresh draw from 1 to 49 skips naquadah only
            // on 8, so 48 in 49 of the remaining deaths drop it.
            if(Random.Range(1,14) == 4)
            {
                Instantiate(LivesO, transform.position, Quaternion.identity, transform.parent);
            }
             else if(Random.Range(1,50) != 8)
            {
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
            }
        Instantiate(part, transform.position, Quaternion.Euler(90,0,0), transform.parent);
        Destroy(transform.gameObject);
        }
    }

    public void Movement()
    {
        Goal = transform.position;
        
        if(Physics.OverlapSphere(transform.position, 15, 1<<17, QueryTriggerInteraction.Ignore).Length > 0 && !PLmove.Paused)
        {
            Goal = PLmove.PLAYERtr.position;
            SlimeSound.Play();
            LivesCanvas.SetActive(true);
        }
        else
        {
            LivesCanvas.SetActive(false);
        }
        // Out of range this difference is zero, so the impulse is zero too.
        Goal -= transform.position;
        Goal.y = 0;
        RB.AddForce(Goal.normalized * speed, ForceMode.Impulse);
    }
}
