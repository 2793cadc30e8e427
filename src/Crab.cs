/*
 * A crab of the boss's waves; when the boss dies it bursts red, sized crabDeathParticlesSize,
 * through swordParticles, whose ps is given that colour and size first.
 */
using UnityEngine;

public class Crab : MonoBehaviour
{
    public float crabDeathParticlesSize;
    public GameObject swordParticles;
    public ParticleSystem ps;

    public void CrabDeathParticles()
    {
        var main = ps.main;
        var size = ps.sizeOverLifetime;

        main.startColor = Color.red;

        size.xMultiplier = crabDeathParticlesSize;
        size.yMultiplier = crabDeathParticlesSize;
        size.zMultiplier = crabDeathParticlesSize;

        Instantiate(swordParticles, transform.position, transform.rotation);
    }
}
