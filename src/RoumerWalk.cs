/*
 * Controls a character whose death fails the level. By its RoumerType it idles, walks or runs to a
 * NavMesh destination, or holds a hostage or alert pose through Animator parameters. Awake fixes
 * the target before Start, which sets the animation and, for walkers and runners, the agent's
 * destination. Die replaces the character with a ragdoll pushed away from the player and reports
 * the failure through GameController. DoRunRoumer turns a standing hostage into a runner.
 */
using UnityEngine;
using UnityEngine.AI;
using FootStepSystem;

/// <summary>
/// Selects which Start branch sets up the character; Idle sets no parameters at all.
/// </summary>
public enum RoumerType
{
	Walker,
	Idle,
	Hostage,
	Runner,
	Alert_police
};
public class RoumerWalk : MonoBehaviour {
	[Header("Enemy type if false then innocent")]
	public RoumerType R_Type;
	[Header("hostage ID for animations id only in hostage type roumer")]
	public float hostage_ID;
	[Header("Other Refrences")]
	public NavMeshAgent Agent;
	public Animator Anim;
	public Transform destination;
	/// <summary>
	/// Copied from destination in Awake and used for every SetDestination call.
	/// </summary>
	private Transform currentDestination;
	public GameObject deadBody;
	[Header("OpjectRefrences")]
	public Transform PlayerTaregt;
	 
	public Greyman.OffScreenIndicator OffScreen;
	/// <summary>
	/// When true, Start registers this character with the off-screen indicator, if one exists in
	/// the scene.
	/// </summary>
	public bool showOffScreen = false;



	// This will check that inoscent is dead or not.
	public static bool isInnoscent = false;



	public void Awake()
	{
		currentDestination = destination;
	}

	// Use this for initialization
	public void Start () {
		OffScreen = FindObjectOfType<Greyman.OffScreenIndicator>();//It added the enemy icon in mobile display.
		if (OffScreen != null && showOffScreen)
		{
			OffScreen.AddIndicator(this.transform, 0);
		}

		// Each type sets its own animator parameters; only Walker and Runner start moving the
		// agent.
		if (R_Type.Equals(RoumerType.Idle))
		{
            //idle animation is not applied

		}
		else if (R_Type.Equals(RoumerType.Walker))
		{
			Anim.SetBool("isWalk", true);
			Agent.SetDestination(currentDestination.position);
		}
		else if (R_Type.Equals(RoumerType.Hostage))
		{
			Anim.SetBool("isHostage", true);
			Anim.SetFloat("Hostage_ID", hostage_ID);

		}
		else if (R_Type.Equals(RoumerType.Runner))
		{
			Anim.SetBool("isRun", true);
			Agent.SetDestination(currentDestination.position);
		}
		else if (R_Type.Equals(RoumerType.Alert_police))
		{
			Anim.SetBool("Shoot_Alert", true);
			Anim.SetFloat("State_ID", 0);
		}

		// Falls back to the object tagged Player; if the scene has none, this line throws.
		if (PlayerTaregt == null)
			PlayerTaregt = GameObject.FindGameObjectWithTag("Player").transform;
	}

	// Update is called once per frame
	void Update () {
   
	}


	public void Die()
	{
		// Static, so it is shared by every instance and stays set after this one is destroyed.
		isInnoscent = true;
		if (PlayerTaregt == null)
			PlayerTaregt = GameObject.FindGameObjectWithTag("Player").transform;

		// The push runs from the player toward this character. For example, at (5,0,0) with the
		// player at the origin, each ragdoll part gets an impulse of 10 along +x.
		Vector3 explosionDir = this.transform.position - PlayerTaregt.position;
		GameObject deadBodyInst = Instantiate(deadBody,transform.position,transform.rotation);
		// The list includes the root; only parts that have a Rigidbody are pushed.
		Transform[] deadParts = deadBodyInst.GetComponentsInChildren<Transform>();
		foreach(Transform deadpart in deadParts)
		{
			if(deadpart.gameObject.GetComponent<Rigidbody>())
				deadpart.gameObject.GetComponent<Rigidbody>().AddForce(explosionDir.normalized * 10, ForceMode.Impulse);
		}

		Singleton<GameController>.Instance.GS_Controller.innoscentKillLevelFailed();

        // The live character is removed at once, while the ragdoll lasts five seconds.
        Destroy(gameObject);
		Destroy(deadBodyInst,5f);

        print("dienig of inoscent");
	}

	/// <summary>
	/// Switches from the hostage pose to running toward the stored destination at speed 2.5 with
	/// acceleration 80, resuming the agent.
	/// </summary>
	public void DoRunRoumer() {

		Anim.SetBool("isHostage", false);
		Anim.SetBool("isRun", true);
		Agent.SetDestination(currentDestination.position);
		Agent.speed = 2.5f;
		Agent.Resume ();
		Agent.acceleration = 80;

	}
}
