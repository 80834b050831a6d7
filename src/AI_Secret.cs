/*
 * Item that also counts a found secret and shows a localized message with FOUND and TOTAL counts
 * before the normal pick.
 */
using UnityEngine;
using System.Collections;

public class AI_Secret : AI_Item
{
    //PUBLIC

    public string             sSecretName = string.Empty;


	// PROTECTED
	
	protected GST_DataSecret	scrptDataSecret;


    //PRIVATE

    private static string     sLangText = string.Empty;


	//METHODS
	
	protected override void Start()
	{
        base.Start();

        // The text is static, so the first secret to start fetches it and all secrets share it.
        if ( sLangText == string.Empty )
        {
            sLangText = Language.Get("secretfound");
        }

		scrptDataSecret = GST_StaticFunctions.GetVariableStore().scrptDataManager.scriptSecret;
	}


    public override void Pick(Collider _other)
    {
		GST_StatManager	statManager = GST_StaticFunctions.GetVariableStore().scrptStat;
		
		// The secret is counted before FOUND is read, so the message includes this pick.
		statManager.AddSecret();

        Hashtable ht = new Hashtable();
        ht.Add("FOUND", statManager.GetSecretsNumber().ToString() );
        ht.Add("TOTAL", statManager.GetSecretsTotal().ToString() );

        GST_StaticFunctions.GetVariableStore().scrptGame.getGame().ShowMessage( sLangText , false, ht);

		base.Pick( _other );
    }
}
