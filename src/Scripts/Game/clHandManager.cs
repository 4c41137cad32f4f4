/*
 * Base for hand controllers that hold and throw the jumper. Start takes the hand root from the
 * engine along with its position component, and HideHand and ShowHand drive that component's
 * spring while recording showing. Subclasses supply IsIdle and ThrowStone.
 */
using VacuumShaders.LittlePlanet;
using UnityEngine;

public abstract class clHandManager : MonoBehaviour {
	[Header("Transform")]
	public Transform handAndArm;
	public Transform jumperAttachPoint;
	
	[Header("Position component")]
	public clMenuPositionComponent handPivot;
	
	[Header("DEBUG")]
	public bool DEBUG_Throw;
	
	[Header("Data")]
	public bool throwed;
	public bool showing;
	
	protected void Start ()
	{
		handAndArm = clGameRefs.pEngine.pScript.handAngleRootTransform;
		
		handPivot = handAndArm.GetComponent<clMenuPositionComponent>();
		
		throwed = false;
		showing = true;
	}
	
	public void HideHand(){
		showing = false;
		handPivot.SpringToHiddenPosition();
	}
	
	public void ShowHand(){
		showing = true;
		handPivot.SpringToShowingPosition();
	}
	
	public abstract bool IsIdle();
	public abstract void ThrowStone();
	
	public virtual void FirePerfectStage1Particles(){}
	
	/// <summary>
	/// Skips empty names; otherwise it loads the prefab under the particle path and parents it
	/// either at a local offset under theParent or at a world position under the engine.
	/// </summary>
	protected void mFireParticle (string aParticle, Vector3 aPosition, Transform theParent) {
		if (aParticle.Length > 0)
		{
			string lParticle = clGameDefs.cPREFAB_PARTICLE_PATH+aParticle;
			GameObject lObject = Instantiate(Resources.Load(lParticle)) as GameObject;
			
			if (lObject != null)
			{
				lObject.name = aParticle;
				
				if (theParent != null)
				{
					lObject.transform.parent = theParent;
					lObject.transform.localPosition = aPosition;
				}
				else
				{
					lObject.transform.parent = clGameRefs.pEngine.pTransform;
					lObject.transform.position = aPosition;
				}
			}
		}
	}
}
