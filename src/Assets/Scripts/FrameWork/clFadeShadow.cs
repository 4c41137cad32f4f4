using UnityEngine;

// The shadow behind a submenu or a popup: fades out through its colour fader, then is removed.
public class clFadeShadow : MonoBehaviour
{
	private bool pRemoving;

	public void RequestfadeOut()
	{
		pRemoving = true;
		GetComponent<clMenuColorFader>().FadeOut(false);
	}

	private void Update()
	{
		// Needs a clMenuColorFader on this object. With its style set to LOOP, IsIdle never
		// returns true.
		if (pRemoving && GetComponent<clMenuColorFader>().IsIdle())
		{
			pRemoving = false;
			Destroy(gameObject);
		}
	}
}
