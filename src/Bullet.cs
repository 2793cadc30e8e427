/*
 * Expires a projectile after two seconds or on hitting a Wall-tagged trigger, spawning
 * particleEffect at its position and rotation each time before destroying it.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public GameObject particleEffect;
    /// <summary>
    /// Seconds left to live; Update subtracts frame time, so the bullet expires on the first frame
    /// this reaches zero.
    /// </summary>
    private float timer = 2f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0) {
            CreateParticle();
            Destroy(this.gameObject);
        }
    }

    public void CreateParticle() {
        Instantiate(particleEffect, this.transform.position, this.transform.rotation);
    }

    private void OnTriggerEnter2D (Collider2D collision) {
        if (collision.gameObject.tag == "Wall") {
            CreateParticle();
            Destroy(this.gameObject);
        }
    }
}
