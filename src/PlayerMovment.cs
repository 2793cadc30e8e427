/*
 * The player's state that swords and the boss change: whether it may move and attack, its
 * invincibility after a hit, and its health.
 */
using UnityEngine;

public class PlayerMovment : MonoBehaviour
{
    public bool canMove;
    public bool canAttack;
    public bool iniframes;
    public int currentHealth;
}
