/*
 * A dragon of the boss's waves; when the boss dies it bursts red, sized dragonDeathParticlesSize,
 * through swordParticles, whose ps is given that colour and size first.
 */
using UnityEngine;

public class Dragon : MonoBehaviour
{
    public float dragonDeathParticlesSize;
    public GameObject swordParticles;
    public ParticleSystem ps;

    public void DragonDeathParticles()
    {
        var main = ps.main;
        var size = ps.sizeOverLifetime;

        main.startColor = Color.red;

        size.xMultiplier = dragonDeathParticlesSize;
        size.yMultiplier = dragonDeathParticlesSize;
        size.zMultiplier = dragonDeathParticlesSize;

        Instantiate(swordParticles, transform.position, transform.rotation);
    }
}
