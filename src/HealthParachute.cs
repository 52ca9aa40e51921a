/*
 * A health drop: landing on Ground starts its parachute scale tween and particles, and collecting
 * it plays effects and restores the player's health.
 */
using UnityEngine;

public class healthParachute : MonoBehaviour {
    public GameObject parachute;
    public GameObject particles;
    public GameObject collectParticles;

    public bool isCollected = false;
    FPSPlayer fpsPlayer;

	void Start () {
        fpsPlayer = FindObjectOfType<FPSPlayer>();
	}
	
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Ground" )
        {

            parachute.GetComponent<TweenScale>().enabled = true;
            particles.SetActive(true);
        }


    }

    public void CollectHealth()
    {
        // The flag lets collection happen once; hitPoints is set to 100, not added to.
        if (!isCollected)
        {
            isCollected = true;
            collectParticles.SetActive(true);
            // Only the collider and mesh are turned off, so the AudioSource on this object can
            // still play.
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<MeshRenderer>().enabled = false;


            GetComponent<AudioSource>().Play();

            fpsPlayer.hitPoints = 100;
            Invoke("HideText", 3f);
        }

    }

    void HideText()
    {

    }
}
