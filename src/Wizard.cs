/*
 * Drives an enemy that patrols in one of four directions, shoots projectiles and brings in waves
 * of other enemies as its health drops. Update runs three countdowns each frame: a 2-second turn,
 * a 2-second shot along the current direction, and a 0.5-second pair of randomly aimed shots.
 * Hitting a wall or door reverses direction, and shouldChange blocks further reversals for 0.2
 * seconds. Each Sword trigger costs one health. Health 15, 10 and 5 activate BlueCrabs, MoreCrabs
 * and Dragons, and zero clears them all, plays death particles and destroys this object.
 */
using UnityEngine;

public class Wizard : MonoBehaviour
{
    private Animator anim;

    public int health;

    public float speed;

    /// <summary>
    /// Codes used by Movement and Attack: 0 up, 1 down, 2 left, 3 right. Any other value makes the
    /// wizard stand still and never shoot.
    /// </summary>
    public int direction;

    //Dest wait

    private float directionTimer = 2f;

    //Attack

    private float attackTimer = 2f;
    public float wizardDeathParticlesSize;
    public GameObject swordParticles;
    public ParticleSystem ps;
    /// <summary>
    /// Set by Update every 2 seconds and consumed by Attack, so at most one aimed shot per period.
    /// </summary>
    private bool canAttack;

    public GameObject projectile;

    /// <summary>
    /// Force applied to every projectile, both aimed and random.
    /// </summary>
    public float thrust;

    //Stops collide to wall

    private bool shouldChange;

    //Timer when setting up shouldChange

    private float changeTimer = 0.2f;

    //Time when special attack activate

    private float specialAttackTimer = 0.5f;

    //Activate on wizard death

    public GameObject[] BlueCrabs;
    public GameObject[] MoreCrabs;
    public GameObject[] Dragons;


    void Start()
    {
        anim = GetComponent<Animator>();

        canAttack = false;

        shouldChange = false;
    }

    // Update is called once per frame
    void Update()
    {
        //Change direction timer

        directionTimer -= Time.deltaTime;

        // The switch turns 0→3→1→2→0, which is up, right, down, left, a clockwise rotation every 2
        // seconds.
        if (directionTimer <= 0)
        {
            directionTimer = 2f;
            //change direction
            switch (direction)
            {
                case 0:
                    direction = 3;
                    break;
                case 1:
                    direction = 2;
                    break;
                case 2:
                    direction = 0;
                    break;
                case 3:
                    direction = 1;
                    break;
            }
        }

        // Runs after the turn, so a new direction moves the wizard in the same frame.
        Movement();

        //Attack timer

        attackTimer -= Time.deltaTime;

        // Both timers start at 2, so the first turn and first shot fall in the same frame. Because
        // the turn is applied earlier, that shot uses the new direction.
        if (attackTimer <= 0)
        {
            attackTimer = 2f;
            canAttack = true;
        }

        //Attack

        Attack();

        //Change timer

        if (shouldChange == true)
        {
            // Counts down only while a wall reversal is blocking, then resets to 0.2 for the next
            // reversal.
            changeTimer -= Time.deltaTime;

            if (changeTimer <= 0)
            {
                shouldChange = false;

                changeTimer = 0.2f;
            }
        }

        //Special attack timer

        specialAttackTimer -= Time.deltaTime;

        if(specialAttackTimer <= 0)
        {
            // Called twice, so each 0.5 seconds fires two projectiles with independently rolled
            // directions, which can be the same.
            SpecialAttack();

            SpecialAttack();

            specialAttackTimer = 0.5f;
        }
    }

    private void Attack()
    {

        // Leaves canAttack false after firing, so no further shot until Update sets it again.
        if (!canAttack)
        {
            return;
        }

        canAttack = false;


        //Attack based on direction

        if (direction == 0)
        {

            // Every branch spawns the projectile at the wizard's position and pushes it along the
            // current movement direction.
            GameObject obj = Instantiate(projectile, transform.position, transform.rotation);

            obj.GetComponent<Rigidbody2D>().AddForce(Vector2.up * thrust);

        }

        else if (direction == 1)
        {

            GameObject obj = Instantiate(projectile, transform.position, transform.rotation);

            obj.GetComponent<Rigidbody2D>().AddForce(Vector2.down * thrust);
        }

        else if (direction == 2)
        {
            GameObject obj = Instantiate(projectile, transform.position, transform.rotation);

            obj.GetComponent<Rigidbody2D>().AddForce(Vector2.left * thrust);

        }

        else if (direction == 3)
        {
            GameObject obj = Instantiate(projectile, transform.position, transform.rotation);

            obj.GetComponent<Rigidbody2D>().AddForce(Vector2.right * thrust);

        }
    }

    private void Movement()
    {

        if (direction == 0)
        {

            transform.Translate(0, speed * Time.deltaTime, 0);

            anim.SetInteger("dir", direction);

        }

        else if (direction == 1)
        {

            transform.Translate(0, -speed * Time.deltaTime, 0);

            anim.SetInteger("dir", direction);
        }

        else if (direction == 2)
        {
            transform.Translate(-speed * Time.deltaTime, 0, 0);

            anim.SetInteger("dir", direction);

        }

        else if (direction == 3)
        {
            transform.Translate(speed * Time.deltaTime, 0, 0);

            anim.SetInteger("dir", direction);

        }

    }

    /// <summary>
    /// Only Sword-tagged triggers hurt the wizard. Other triggers are ignored entirely.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Sword")
        {

            health -= 1;

            // Equality checks work because health drops by exactly one per hit. A starting health
            // already at or below a threshold skips that phase.
            if (health == 15)
            {
                Phase2();

            }
            if (health == 10)
            {
                Phase3();
            }

            if (health == 5)
            {
                Phase4();
            }

            if (health <= 0)
            {
                // Destroy takes effect at the end of the frame, so DestroyAll and
                // WizardDeathParticles still run on this object.
                Destroy(gameObject);

                DestroyAll();

                WizardDeathParticles();

            }

            else
            {
                // Sword damage particles play only when the wizard survives. On death
                // WizardDeathParticles replaces them.
                collision.GetComponent<Sword>().DamageParticles();
            }

            // Every sword hit consumes the sword object and restores the player's movement and
            // attacking, setting its attackDir to 5.
            Destroy(collision.gameObject);

            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovment>().canMove = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovment>().canAttack = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetInteger("attackDir", 5);
        }
    }

    public void WizardDeathParticles()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovment>().canAttack = true;

        // Recolours and resizes the particle system referenced by ps before swordParticles is
        // spawned at the wizard's position.
        var main = ps.main;

        var size = ps.sizeOverLifetime;

        main.startColor = Color.red;

        size.xMultiplier = wizardDeathParticlesSize;
        size.yMultiplier = wizardDeathParticlesSize;
        size.zMultiplier = wizardDeathParticlesSize;

        Instantiate(swordParticles, transform.position, transform.rotation);

        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetInteger("attackDir", 5);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Contact damage applies only while the player's iniframes flag is false. It then sets the
        // flag, so further contacts cost nothing until the flag is cleared.
        if (collision.gameObject.tag == "Player" && !collision.gameObject.GetComponent<PlayerMovment>().iniframes)
        {
            collision.gameObject.GetComponent<PlayerMovment>().currentHealth -= 1;
            collision.gameObject.GetComponent<PlayerMovment>().iniframes = true;

        }

        if (collision.gameObject.tag == "Wall" || collision.gameObject.tag == "Door")
        {
            // Ignores wall contacts for 0.2 seconds after a reversal, so a second contact right
            // away cannot flip the wizard back into the wall.
            if (shouldChange)
            {
                return;
            }

            //Change direction when hit walls

            if (direction == 0)
            {
                direction = 1;
            }

            else if (direction == 1)
            {
                direction = 0;
            }

            else if (direction == 2)
            {
                direction = 3;
            }

            else if (direction == 3)
            {
                direction = 2;
            }

            // Starts the 0.2-second block that Update counts down through changeTimer.
            shouldChange = true;
        }
    }

    private void SpecialAttack()
    {

        //Special attack with random once 

        GameObject obj = Instantiate(projectile, transform.position, transform.rotation);

        // The integer overload excludes the upper bound, so the roll is 0–3 and each of the four
        // directions is equally likely.
        switch (Random.Range(0, 4))
        {
            case 0:

                obj.GetComponent<Rigidbody2D>().AddForce(Vector2.right * thrust);

                break;

            case 1:

                obj.GetComponent<Rigidbody2D>().AddForce(Vector2.up * thrust);

                break;

            case 2:

                obj.GetComponent<Rigidbody2D>().AddForce(Vector2.left * thrust);

                break;

            case 3:

                obj.GetComponent<Rigidbody2D>().AddForce(Vector2.down * thrust);

                break;
        }

    }

    private void Phase2()
    {
        // Activates every object in the wave, whether or not it was inactive before.
        for (int i = 0; i < BlueCrabs.Length; i++)
        {
            BlueCrabs[i].SetActive(true);
        }
    }
    private void Phase3()
    {
        for (int i = 0; i < MoreCrabs.Length; i++)
        {
            MoreCrabs[i].SetActive(true);
        }
    }

    private void Phase4()
    {
        for (int i = 0; i < Dragons.Length; i++)
        {
            Dragons[i].SetActive(true);
        }
    }

    private void DestroyAll()
    {

        // Null slots are skipped. Listed objects get death particles and are deactivated even if
        // their phase was never reached.
        for (int i = 0; i < BlueCrabs.Length; i++)
        {
            if (BlueCrabs[i] == null)
            {
                continue;
            }
            BlueCrabs[i].GetComponent<Crab>().CrabDeathParticles();
            BlueCrabs[i].SetActive(false);
        }

        for (int i = 0; i < MoreCrabs.Length; i++)
        {
            if (MoreCrabs[i] == null)
            {
                continue;
            }

            MoreCrabs[i].GetComponent<Crab>().CrabDeathParticles();
            MoreCrabs[i].SetActive(false);
        }

        for (int i = 0; i < Dragons.Length; i++)
        {
            if (Dragons[i] == null)
            {
                continue;
            }

            Dragons[i].GetComponent<Dragon>().DragonDeathParticles();
            Dragons[i].SetActive(false);
        }
    }
}
