using UnityEngine;

/// <summary>
/// Counts the secrets found against the secrets of the level.
/// </summary>
public class GST_StatManager : MonoBehaviour
{
	//PRIVATE

	private int		iSecretsFound;

	private int		iSecretsTotal;


	//METHODS

	private void Start()
	{
		iSecretsTotal = FindObjectsOfType( typeof( AI_Secret ) ).Length;
	}


	public void AddSecret()
	{
		iSecretsFound++;
	}


	public int GetSecretsNumber()
	{
		return iSecretsFound;
	}


	public int GetSecretsTotal()
	{
		return iSecretsTotal;
	}
}
