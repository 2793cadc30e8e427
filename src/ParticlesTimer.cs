/*
 * Destroys its object once the inspector-set timer, counted down by frame time, reaches zero; a
 * timer of zero or less destroys it on the first Update.
 */
using UnityEngine;

public class ParticlesTimer : MonoBehaviour
{
    public float timer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0) Destroy(this.gameObject);
    }
}
