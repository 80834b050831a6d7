using UnityEngine;

/// <summary>
/// Spawns a copy of its enemy prefab at its place on demand.
/// </summary>
public class TWEAK_Spawner : MonoBehaviour
{
	//PUBLIC

	public GameObject		goEnemy;


	//PRIVATE

	private GameObject		goLastObjectSpawned;


	//METHODS

	public void ExtraSpawn()
	{
		goLastObjectSpawned = (GameObject)Instantiate( goEnemy, transform.position, transform.rotation );
	}


	public GameObject LastObjectSpawned
	{
		get { return goLastObjectSpawned; }
	}
}
