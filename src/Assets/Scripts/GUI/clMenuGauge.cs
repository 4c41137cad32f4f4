/*
 * Shows a value between 0 and 1 by scaling one axis of a sprite's transform between scaleEmpty and
 * scaleFull. SetValue clamps the value and redraws, and the scale changes only through SetValue.
 */
using UnityEngine;

public class clMenuGauge : MonoBehaviour 
{

    public enum GAUGE_TYPE
    {
        HORIZONTAL  = 0,
        VERTICAL    = 1,
    }

    public GameObject target;
    public GAUGE_TYPE gaugeType;

    public float value;
    public float scaleEmpty;
    public float scaleFull = 1.0f;

    SpriteRenderer sprite;

    public bool debugPingPongValue;

    void Awake () 
    {
        // Without a target, the sprite on this object is the one scaled.
        sprite = (target == null) ? gameObject.GetComponent<SpriteRenderer>() : target.GetComponent<SpriteRenderer>();

        if (sprite == null)
        {
            Debug.Log("ERROR: No target sprite assigned, or the gameobject does not have a sprite renderer component!");
        }
    }
	
	void UpdateGauge ()
	{
        // Example: scaleEmpty 0, scaleFull 2 and value 0.25 give 0.5 on the chosen axis; the other
        // two axes keep their current scale.
        float scaleAmount = Mathf.Lerp(scaleEmpty, scaleFull, value);

	    switch (gaugeType)
	    {
	        case GAUGE_TYPE.HORIZONTAL:
	        {
                sprite.transform.localScale = new Vector3(scaleAmount, sprite.transform.localScale.y, sprite.transform.localScale.z);
	            break;
	        }
	        case GAUGE_TYPE.VERTICAL:
	        {
                sprite.transform.localScale = new Vector3(sprite.transform.localScale.x, scaleAmount, sprite.transform.localScale.z);
	            break;
	        }
	    }
	}

    public void SetValue(float val)
    {
        //Check that value does not exceed range
        if (val > 1.0f)
        {
            value = 1.0f;
        }
        else if (val < 0.0f)
        {
            value = 0.0f;
        }
        else
        {
            value = val;
        }

        UpdateGauge();
    }
}
