/*
 * Moves this object every frame to the Player-tagged object's position, offset five units back
 * along z.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour
{
    private Transform player;

    // Start is called before the first frame update
    void Start()
    {
        // The lookup happens only once, so a Player-tagged object must exist when Start runs.
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>(); 
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(player.position.x, player.position.y, player.position.z - 5);
    }
}
