/*
 * Flies from a start point to a house in half a second through clGoToTarget, posting
 * NTF_RELOAD_HOUSE with the house id as text; its trail shows from the first trip on.
 */
using UnityEngine;

public class clGoToReload : clGoToTarget
{
    [Header("Components")]
    public ParticleSystem parTrail;

    private void Start()
    {
        parTrail.gameObject.SetActive(false);
    }

    public void GotoHouseIndex(Vector3 startPos, GameObject go, int targetHouseID)
    {
        GoToTarget(startPos, go, 0.5f, 0f, "NTF_RELOAD_HOUSE", targetHouseID.ToString());
        parTrail.gameObject.SetActive(true);
    }

    public bool IsAvailable()
    {
        return (currentState == eState.IDLE || currentState == eState.DONE);
    }
}
