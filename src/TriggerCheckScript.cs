using UnityEngine;
using DigitalRubyShared;

public class TriggerCheckScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	void OnTriggerEnter(Collider other)
	{
		print("enter in trigger check Function");
		// Only LevelFailedCollider tags set the failed flag; other triggers just log.
		if (other.gameObject.tag == "LevelFailedCollider")
		{

			print("Inter in Collision detection");

			Singleton<GameController>.Instance.GS_Controller.isLevelFailed = true;
		}
	}
}
