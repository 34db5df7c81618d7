/*
 * Drives one ranged guard enemy. Start decides at random whether it carries the zat or the staff.
 * Trigger and collision callbacks lower its Health or the player's lives. Update keeps it facing
 * the player each frame, and once Health reaches zero it spawns one pickup and a particle effect,
 * then destroys the guard. Movement, both shoot methods and both footstep methods act only while a
 * collider on layer 17 lies within 10 units (triggers ignored) and the game is unpaused.
 * ShootPauseTimer counts calls across bursts of fire.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoauldGuard : MonoBehaviour
{
    public float speed;
    public int ShootPause = 8;
    /// <summary>
    /// Burst counter shared by both shoot methods, though only the method matching Zat ever
    /// advances it.
    /// </summary>
    private int ShootPauseTimer;
    private Vector3 Goal;
    private Vector3 LookAt;
    public Rigidbody RB;
    public ParticleSystem part;

    public GameObject StaffBullet;
    public GameObject ZatBullet;
    private bool Zat;
    private bool Zated;
    private int ZatSide = 1;
    /// <summary>
    /// -1 means no zat window is open; any other value is the seconds since the first zat hit.
    /// </summary>
    private float ZatTimer = -1;
    public GameObject LivesO;
    public GameObject NaqO;
    public GameObject ZatO;
    public GameObject StaffO;
    public Transform BulletLOut;
    public Transform BulletROut;
    public AudioSource ZATshoot;
    public AudioSource STAFFshoot;
    public AudioSource Foot1;
    public AudioSource Foot2;
    public GameObject LivesCanvas;
    public Slider LivesBar;
    public float Health = 2000;

    // Start is called before the first frame update
    void Start()
    {
        // The integer upper bound is exclusive, so one guard in three gets the zat: child 1 is
        // shown and child 2 hidden, otherwise both keep their scene state.
        if(Random.Range(0,3) == 0)
        {
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(false);
            Zat = true;
        }

        LookAt =transform.position;
        Goal = transform.position;
        // A random animation offset keeps guards spawned together from moving in step.
        GetComponent<Animator>().SetFloat("AnimOffset", Random.Range(0.0f, 2.0f));
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.transform.CompareTag("Player"))
        {
            // Charged once when contact begins, not for each frame it lasts.
            PLmove.Lives -= 5f;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("P90bullet"))
        {
            Health -=30f;
            Destroy(other.gameObject);
        }
        else if(other.CompareTag("ZatBullet"))
        {
            // A first zat hit opens a 0.8 s window. A second hit while Zated is set reduces Health
            // to exactly zero, so Update kills the guard that frame.
            if(ZatTimer == -1)
            {
                ZatTimer = 0;
                Zated = true;
            }
            else if (Zated)
            {
                Health -= Health;
            }
            Destroy(other.gameObject);
        }
        else if(other.CompareTag("StaffBullet"))
        {
            Health -=70f;
            Destroy(other.gameObject);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("knife"))
        {
            // Rates are per second of overlap: knife 40, staff melee 30.
            Health -= Time.deltaTime * 40f;
        }
        else if (other.CompareTag("StaffHit"))
        {
            Health -= Time.deltaTime * 30f;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        LivesBar.value = Health;
        // Reset every frame so the health bar keeps a fixed world rotation while the guard turns
        // beneath it.
        LivesCanvas.transform.rotation = Quaternion.Euler(90, 0, 0);

        if(ZatTimer != -1)
        {
            ZatTimer += Time.deltaTime;
        }

        // After 0.8 s the window closes and the next zat hit counts as a first hit again.
        if(ZatTimer > 0.8)
        {
            ZatTimer = -1f;
            Zated = false;
        }

        if (Health <= 0)
        {
            // Each Random.Range call draws a new number from 1 to 49. One in 49 drops a life.
            // Otherwise the next test needs two fresh draws, one at least 8 and one at most 12.
            // Failing both, the dropped weapon matches the one carried.
            if (Random.Range(1, 50) == 4)
            {
                Instantiate(LivesO, transform.position, Quaternion.identity, transform.parent);
            }
            else if (Random.Range(1, 50) >= 8 && Random.Range(1, 50) <= 12)
            {
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
            }
            else if (Zat)
            {
                Instantiate(ZatO, transform.position, Quaternion.identity, transform.parent);
            }
            else
            {
                Instantiate(StaffO, transform.position, Quaternion.identity, transform.parent);
            }
            Instantiate(part, transform.position, Quaternion.Euler(90, 0, 0), transform.parent);
            // Destroy takes effect after this frame, so the facing code below still runs once
            // more.
            Destroy(transform.gameObject);
        }
        LookAt = PLmove.PLAYERtr.position;
        // Matching the guard's own height limits the turn to the vertical axis.
        LookAt.y = transform.position.y;
        transform.LookAt(LookAt);
    }

    public void Play1foot()
    {
        if (Physics.OverlapSphere(transform.position, 10, 1<<17, QueryTriggerInteraction.Ignore).Length > 0 && !PLmove.Paused)
        {
            Foot1.Play();
        }
    }

    public void Play2foot()
    {
        if (Physics.OverlapSphere(transform.position, 10, 1<<17, QueryTriggerInteraction.Ignore).Length > 0 && !PLmove.Paused)
        {
            Foot2.Play();
        }
    }

    public void Movement()
    {
        // Out of range Goal stays at the guard's own position, so the difference is zero,
        // normalized gives zero and no force is added.
        Goal = transform.position;
        
        if(Physics.OverlapSphere(transform.position, 10, 1<<17, QueryTriggerInteraction.Ignore).Length > 0 && !PLmove.Paused)
        {
            Goal = PLmove.PLAYERtr.position;
            LivesCanvas.SetActive(true);
        }
        else
        {
            LivesCanvas.SetActive(false);
        }
        Goal -= transform.position;
        Goal.y = 0;
        // One impulse of size speed per call, applied horizontally.
        RB.AddForce(Goal.normalized * speed, ForceMode.Impulse);
    }

    public void ShootSTAFF()
    {
        if(Physics.OverlapSphere(transform.position, 10, 1<<17, QueryTriggerInteraction.Ignore).Length > 0)
        {
            if (!PLmove.Paused && !Zat)
            {
                STAFFshoot.Play();
                // With ShootPause 8, calls at counts 0 to 8 fire and the call at count 9 only
                // plays the sound. The count then reaches 10 and resets, giving nine bullets and
                // one empty call.
                if (ShootPauseTimer <= ShootPause)
                {
                    Instantiate(StaffBullet, BulletROut.position, transform.rotation, transform.parent);
                }

                ShootPauseTimer++;
                if (ShootPauseTimer >= ShootPause + 2)
                {
                    ShootPauseTimer = 0;
                }

            }
        }
    }

    public void ShootZAT()
    {
        if(Physics.OverlapSphere(transform.position, 10, 1<<17, QueryTriggerInteraction.Ignore).Length > 0)
        {
            if (!PLmove.Paused && Zat)
            {
                ZATshoot.Play();
                // The reset comes at ShootPause + 3, so with 8 the pattern is nine bullets, then
                // two empty calls. ZatSide flips on every call, empty ones included, so fired
                // shots switch between the right and left muzzles.
                if (ZatSide == 1 && ShootPauseTimer <= ShootPause)
                {
                    Instantiate(ZatBullet, BulletROut.position, transform.rotation, transform.parent);
                }
                else if (ShootPauseTimer <= ShootPause)
                {
                    Instantiate(ZatBullet, BulletLOut.position, transform.rotation, transform.parent);
                }

                ShootPauseTimer++;
                ZatSide *= -1;
                if (ShootPauseTimer >= ShootPause + 3)
                {
                    ShootPauseTimer = 0;
                }
            }
        }
    }

    public void Sound()
    {
    }
}
