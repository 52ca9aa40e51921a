using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The enemy's answer to the player's shot: a Shooter turns on the player and fires back, any other
/// type runs to its destination. A dead enemy does neither.
/// </summary>
public class ShipEnemy : MonoBehaviour
{
    public type enemy_Type;
    public NavMeshAgent agent;
    public Transform destination;
    public AudioSource audioSource;
    public AudioClip fireSound;
    public float fireDamage;

    /// <summary>The shot at the player takes fireDamage from the player's hit points.</summary>
    public void doFire()
    {
        if (GetComponent<EnemyController>().TotalHelath <= 0)
            return;
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        transform.LookAt(player.transform);
        GetComponent<Animator>().SetBool("Fire", true);
        audioSource.PlayOneShot(fireSound);
        player.GetComponent<FPSPlayer>().hitPoints -= fireDamage;
    }

    public void doRun()
    {
        if (GetComponent<EnemyController>().TotalHelath <= 0)
            return;
        GetComponent<Animator>().SetBool("Run", true);
        agent.SetDestination(destination.position);
        agent.speed = 2.5f;
        agent.Resume();
    }
}
