/*
 * Ladder trigger that tells the first activated player biped to enter the ladder and, when that
 * same object leaves, to exit it. While any camera sees the ladder, its material texture scrolls
 * by uvAnimationRate.
 */
using UnityEngine;

public class AI_Ladder : MonoBehaviour
{
	//PUBLIC
	public int				materialIndex;
	
	public Vector2			uvAnimationRate	= new Vector2(0.0f, 1.0f);
	
	public string			textureName		= "_MainTex";
	
	
	//PRIVATE
	
	private AI_Biped    	bipedScript;
	
	private Vector2			uvOffset		= Vector2.zero;
	
	private bool			bRendered;
	
	private Renderer		rdRenderer;

	private GameObject  goCurGo;
	
	
	//METHODS

    private void OnTriggerEnter( Collider _other )
    {
        if ( _other == null )
        {
            Debug.LogWarning("AI_Ladder::OnTriggerEnter NULL parameter");
        }

        // goCurGo is null while no biped is on this ladder, so a second Player-tagged collider is
        // ignored until the first leaves or ForgetBiped clears it.
        if (_other.tag == "Player" && goCurGo == null)
        {
            bipedScript = _other.gameObject.GetComponent<AI_Biped>();

			
				// an inactive biped is the invisible one: ignore it
					if (!bipedScript.bIsActivated)
							return;
			
            goCurGo = _other.gameObject;
            bipedScript.EnterLadder(this);
        }
    }
	
	
	private void OnTriggerExit(Collider _other)
	{
	    if (_other.gameObject == goCurGo && goCurGo != null)
        {
            goCurGo = null;
            bipedScript.ExitLadder(this);
        }
	}


    public void ForgetBiped()
    {
        goCurGo = null;
    }
	
	
	private void Start()
	{
		rdRenderer = renderer;
	}
	
	
	private void LateUpdate()
	{
		if ( bRendered )
		{
			// Example: the default rate (0, 1) moves the offset one full texture height per second
			// along V.
			uvOffset += ( uvAnimationRate * Time.deltaTime );
			
			rdRenderer.material.SetTextureOffset(textureName, uvOffset );
		}
	}
	
	
	private void OnBecameInvisible()
	{
		bRendered = false;
	}

	private void OnBecameVisible()
	{
		bRendered = true;
	}
}
