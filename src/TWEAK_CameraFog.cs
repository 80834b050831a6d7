/*
 * Changes the scene fog when something enters this trigger. The change is either instant or a
 * blend from the current fog to the target values in LateUpdate. Blend progress is elapsed time
 * times fInterpolateSpeed, so a speed of 0.5 reaches the target after 2 seconds.
 */
using UnityEngine;

public class TWEAK_CameraFog : MonoBehaviour {

    // Fog properties
    public Color cFogColor;
    public float fFogEndDistance;
	
	public bool bInterpolate;
	public float fInterpolateSpeed;
	
	bool changeFog = false;
	Color cOldColor;
	float fOldDistance;
	
	Color cNewColor;
	float fNewDistance;
	float fTransitionTime = 0.0f;
	
    void OnTriggerEnter(Collider other)
    {
		if(bInterpolate)
		{
			// Fill out neccessary properties
			cOldColor = RenderSettings.fogColor;
			fOldDistance = RenderSettings.fogEndDistance;
			// Restarting the timer means a second entry blends again, starting from whatever fog
			// is current at that moment.
			fTransitionTime = 0.0f;
			changeFog = true;
		}
		else
		{
			// Set fog color and fog distance
			RenderSettings.fogColor = cFogColor;
			RenderSettings.fogEndDistance = fFogEndDistance;	
		}
    }
	
	void LateUpdate()
	{
		// controls the fog transition
		if (changeFog == true)
		{
			 fTransitionTime += Time.deltaTime;
			 // Lerp clamps its factor at 1, so the frame that crosses 1 lands exactly on the
			 // target values.
			 cNewColor = Color.Lerp(cOldColor, cFogColor, fTransitionTime * fInterpolateSpeed);
			 fNewDistance = Mathf.Lerp(fOldDistance, fFogEndDistance, fTransitionTime * fInterpolateSpeed);
		
			 RenderSettings.fogColor = cNewColor;
			 RenderSettings.fogEndDistance = fNewDistance;			
			
			// With fInterpolateSpeed at 0, the factor never reaches 1, so the fog stays unchanged
			// and this check keeps running.
			if (fTransitionTime * fInterpolateSpeed >= 1.0f)
			{
				changeFog = false;
			}
		}
	}
}
