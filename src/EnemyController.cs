/*
 * Drives one enemy. On start it walks a NavMeshAgent to destinationPoint with an animation chosen
 * by its enemyType. getDamage subtracts health until death. Death counts a level kill, plays a
 * death sound, halts the agent and hands the body to physics as a ragdoll before destroying it.
 * Kill counting and level completion go through the shared GameController and its level and scene
 * controllers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EnemyController : MonoBehaviour
{
    public enemyType typeOfEnemy;
    public NavMeshAgent agent;
    public Transform destinationPoint;
    public Animator Anim;
    public float TotalHelath;
    public float destroyTime = 5.0f;
    bool Dead = false;
    Rigidbody bodyHitted;
    bool OnHit;
    public AudioClip FireSound;
    public AudioClip DeadSound;
    public AudioClip[] hitSounds;

    public AudioSource AudioManager;
    private float bodyForceTime;

    void Start()
    {

        StartCoroutine(StartCondition());
      
    }
    /// <summary>
    /// Every type starts walking. Runner and Croucher switch to their running or crouch-walking
    /// animation three seconds later. Only Walker has its agent speed set here, to 1.5.
    /// </summary>
    IEnumerator StartCondition()
    {
        yield return new WaitForSeconds(0f);
        if (typeOfEnemy.Equals(enemyType.Walker))
        {

            Anim.SetBool("Walk", true);
            agent.SetDestination(destinationPoint.position);
            agent.speed = 1.5f;





        }
        else if (typeOfEnemy.Equals(enemyType.Runner))
        {
            Anim.SetBool("Walk", true);
            agent.SetDestination(destinationPoint.position);
            yield return new WaitForSeconds(3.0f);
            Anim.SetBool("Runner", true);
        }


        else if (typeOfEnemy.Equals(enemyType.Croucher))
        {

            Anim.SetBool("Walk", true);
            agent.SetDestination(destinationPoint.position);
            yield return new WaitForSeconds(3.0f);
            Anim.SetBool("isCrouch", true);
            Anim.SetBool("Crouch_Walk", true);

        }


    }


    // Update is called once per frame
    void Update()
    {
        Debug.Log(TotalHelath + "HealthRemaing");

        // remainingDistance stays near zero until a path is set, so it is read only once none is
        // pending.
        if (!agent.pathPending && agent.remainingDistance <= 0.1f)
        {

            // Only the walk flag is cleared on arrival; run and crouch flags stay set.
            Anim.SetBool("Walk", false);
        }



    }


    public void getDamage(float value, Rigidbody bodyPart)
    {
        // Once dead, further hits are ignored, so each enemy adds to the kill count at most once.
        if (Dead)
            return;
        TotalHelath -= value;
        // Death comes at zero health or below; each death counts a kill on the level, and the last
        // one completes it.
        if (TotalHelath <= 0)
        {
            TotalHelath = 0;
            Dead = true;
            if (++Singleton<GameController>.Instance.levelControl.Killcount == Singleton<GameController>.Instance.levelControl.totalKill)
            {
                Singleton<GameController>.Instance.GS_Controller.isLevelComplete = true;
            }
            if (AudioManager)
            {
                AudioManager.PlayOneShot(DeadSound);
            }
            if (agent.speed != 0)
            {
                agent.speed = 0;
                agent.velocity = Vector3.zero;
                agent.Stop();
            }
            bodyHitted = bodyPart;
            // Rigidbodies are made kinematic while the animator is rebound to its default pose and
            // disabled. They are then switched back to non-kinematic, so the limbs fall under
            // physics from that pose.
            enableRagdoll(true);
            Anim.Rebind();
            Anim.enabled = false;

            enableRagdoll(false);

            bodyForceTime = Time.time + 0.15f;
            // The body stays for destroyTime seconds, 5 by default, before the object is removed.
            Destroy(gameObject, destroyTime);
        }


    }

    /// <summary>
    /// Sets isKinematic on every child that has a Rigidbody. Passing false also tags those children
    /// NPC and moves them to the Ignore Raycast layer, so default raycasts pass through the dead
    /// limbs.
    /// </summary>
    void enableRagdoll(bool value)
    {
        Transform[] childList = GetComponentsInChildren<Transform>();
       
        foreach (Transform child in childList)
        {
            if (child.gameObject.GetComponent<Rigidbody>())
            {
                child.gameObject.GetComponent<Rigidbody>().isKinematic = value;

                if (!value)
                {
                    child.gameObject.tag = "NPC";
                    child.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
                }



            }

        }
    }
  



}
