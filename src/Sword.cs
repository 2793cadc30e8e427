/*
 * Runs one sword swing: it counts down two timers, reacts to wall hits, and is called from outside
 * for hit and kill effects. Every exit resets the Player's Animator attackDir to 5 and re-enables
 * attacking on its PlayerMovment, and the wall and non-special timeout paths also re-enable
 * movement. Before swordParticles is spawned, ps is given a colour and size: white at scale 1 for
 * a plain end, and red for hits. Settings on ps stay until another path overwrites them.
 */
using UnityEngine;

public class Sword : MonoBehaviour
{
    /// <summary>
    /// Length of an ordinary swing; when it runs out, only non-special swings are destroyed.
    /// </summary>
    private float timer = 0.15f;
    /// <summary>
    /// Special swings outlive timer and end here after one second with a white burst.
    /// </summary>
    private float specialTimer = 1.0f;
    public bool special;

    public GameObject swordParticles;
    public ParticleSystem ps;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        // Runs on every frame after timer expires, including the remaining frames of a special
        // swing.
        if (timer <= 0) GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetInteger("attackDir", 5);
        if (!special && timer <= 0) {
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovment>().canMove = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovment>().canAttack = true;
            Destroy(this.gameObject);
        }
        specialTimer -= Time.deltaTime;
        // A non-special swing is already destroyed at 0.15 seconds, when this is still at 0.85, so
        // only special swings reach this branch.
        if (specialTimer <= 0) {
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovment>().canAttack = true;
            var main = ps.main;
            var sizeOverLifetime = ps.sizeOverLifetime;
            
            main.startColor = Color.white;
            sizeOverLifetime.xMultiplier = 1;
            sizeOverLifetime.yMultiplier = 1;
            sizeOverLifetime.zMultiplier = 1;
            Instantiate(swordParticles, this.transform.position, this.transform.rotation);
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Spawns a red burst at 0.7 scale for a hit; the swing itself is not destroyed here.
    /// </summary>
    public void DamageParticles() {
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovment>().canAttack = true;
        var main = ps.main;
        var sizeOverLifetime = ps.sizeOverLifetime;
        
        main.startColor = Color.red;
        sizeOverLifetime.xMultiplier = 0.7f;
        sizeOverLifetime.yMultiplier = 0.7f;
        sizeOverLifetime.zMultiplier = 0.7f;
        Instantiate(swordParticles, this.transform.position, this.transform.rotation);
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetInteger("attackDir", 5);
    }

    public void CrabDeathParticles(GameObject crab) {
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovment>().canAttack = true;
        var main = ps.main;
        var sizeOverLifetime = ps.sizeOverLifetime;
        
        main.startColor = Color.red;
        // The size is read from the Crab component of the crab that died.
        sizeOverLifetime.xMultiplier = crab.GetComponent<Crab>().crabDeathParticlesSize;
        sizeOverLifetime.yMultiplier = crab.GetComponent<Crab>().crabDeathParticlesSize;
        sizeOverLifetime.zMultiplier = crab.GetComponent<Crab>().crabDeathParticlesSize;
        Instantiate(swordParticles, this.transform.position, this.transform.rotation);
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetInteger("attackDir", 5);
    }

    private void OnTriggerEnter2D (Collider2D collision) {
        if (collision.gameObject.tag == "Wall") {
            var main = ps.main;
            var sizeOverLifetime = ps.sizeOverLifetime;
            
            main.startColor = Color.white;
            sizeOverLifetime.xMultiplier = 1;
            sizeOverLifetime.yMultiplier = 1;
            sizeOverLifetime.zMultiplier = 1;
            Instantiate(swordParticles, this.transform.position, this.transform.rotation);
            // Destroy takes effect at the end of the frame, so the player resets below still run.
            Destroy(this.gameObject);
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovment>().canMove = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovment>().canAttack = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetInteger("attackDir", 5);
        }
    }
}
