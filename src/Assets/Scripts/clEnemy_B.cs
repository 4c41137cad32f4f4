/*
 * Pooled enemy that shows one randomly chosen child from objectsToActivate and sits in one of five
 * x positions with a random yaw. Init claims the instance and picks the visible child, StartEnemy
 * positions it, and Process kills it once it is more than 200 units behind the camera.
 */
using UnityEngine;

public class clEnemy_B : clEnemyBase {

	public const int 			cOBSTACLE_FLAMINGO=3;
	public const int			cOBSTACLE_FRIDGE=5;



	public const int 			STATE_IDLE=0;
	public const int 			STATE_DEAD=100;

	BoxCollider 				theCollider;

	public GameObject[] 		objectsToActivate;
	public int					activeMeshIndex;

	// Use this for initialization
	public override void Start () {
		
		
		base.Start();

		transform.localPosition = clEnemyFactory.cDEFAULT_ENEMY_POSITION;
		
	}
	
	public override void Finish()
	{
		
		base.Finish();
	}	
	
	public override void PauseAnimations()
	{
	}
	
	public override void UnPauseAnimations()
	{
	}

	public override void Init()
	{
		base.Init();

		isAvailable = false;
		currentState = STATE_IDLE;

		RandomizeMesh();



	}

	public override void StartEnemy(int maestroNode, int param)
	{
		float fixedXpos = 0.0f;

		// Random.Range(0,5) yields 0 to 4, one value per position: x 0, -10, 10, -17 or 17.
		switch(Random.Range(0,5))
		{
			case 0: fixedXpos = 0.0f; break;
			case 1: fixedXpos = -10.0f; break;
			case 2: fixedXpos = 10.0f; break;
			case 3: fixedXpos = -17.0f; break;
			case 4: fixedXpos = 17.0f; break;
		}
		

		transform.position = new Vector3(fixedXpos, .0f, maestroNode);

		transform.localRotation = Quaternion.Euler(0,Random.Range(0.0f, 360.0f),0);
	}

	public override void Process () 
	{
		switch(currentState)
		{	
			case STATE_IDLE:

					if(transform.position.z < (clGameRefs.pMainCamera.pTransform.position.z - 200.0f))
						Kill();
			break;

			

		}


		
	}

	/// <summary>
	/// Hides every child, then shows one: from the first 17 normally, or from all of them when the
	/// BigAndMoreObstacles test is on, so objectsToActivate needs at least 17 entries. The chosen
	/// child's BoxCollider is cached for UpdateCollider.
	/// </summary>
	public void RandomizeMesh()
	{
		for(int i=0; i<objectsToActivate.Length; i++)
		{
			objectsToActivate[i].SetActive(false);
		}

		int searchArea = 17;

		if(clAbTests.BigAndMoreObstacles())
		{
			searchArea = objectsToActivate.Length;
		}

		activeMeshIndex = Random.Range(0,searchArea);
		objectsToActivate[activeMeshIndex].SetActive(true);

		theCollider = objectsToActivate[activeMeshIndex].GetComponent<BoxCollider>();
	}

	/// <summary>
	/// Sizes the cached collider to the renderer bounds of the chosen child; RandomizeMesh must run
	/// first so that theCollider is set.
	/// </summary>
	public void UpdateCollider()
	{
		theCollider.size = new Vector3(objectsToActivate[activeMeshIndex].GetComponent<MeshRenderer>().bounds.size.x, objectsToActivate[activeMeshIndex].GetComponent<MeshRenderer>().bounds.size.y, objectsToActivate[activeMeshIndex].GetComponent<MeshRenderer>().bounds.size.z);
	}

	public override void KillFX()
	{
		transform.localPosition = clEnemyFactory.cDEFAULT_ENEMY_POSITION;
		transform.rotation = Quaternion.identity;
	}

	public override void NotifyPlayerContact()
	{
		isDoneWithPlayer = true;
	}
	
	public override void NotifyTakeDamage(float damageVal)
	{
		currentState = STATE_DEAD;
		Kill();
	}

	public void GiveCollectorReward()
	{
	}
	
	public void NTF_ENEMY_HIT(clNotification n)
	{
	}
}
