using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The enemy's answer to the player's shot: a Shooter turns on the player and fires back, any other
/// type runs to its destination.
/// </summary>
public class ShipEnemy : MonoBehaviour
{
    public type enemy_Type;
    public NavMeshAgent agent;
    public Transform destination;
    public AudioSource audioSource;
    public AudioClip fireSound;

    public void doFire()
    {
        transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
        GetComponent<Animator>().SetBool("Fire", true);
        audioSource.PlayOneShot(fireSound);
    }

    public void doRun()
    {
        GetComponent<Animator>().SetBool("Run", true);
        agent.SetDestination(destination.position);
        agent.speed = 2.5f;
        agent.Resume();
    }
}
