/*
 * Tags itself "Finish" and raises evtEndLevel, with itself as the argument, whenever any collider
 * enters or EndLevel is called.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class TWEAK_EndLevelCollider : MonoBehaviour {
	
	public event ButtonHandler evtEndLevel;
	
	public TWEAK_EndLevelCollider ()
	{
	}
	
	private void Awake()
	{
		gameObject.tag = "Finish";
	}
	
	// Use this for initialization
	private void Start ()
	{
	}
	
	// Update is called once per frame
	private void Update ()
	{
	}
	
	public void OnTriggerEnter(Collider other)
	{
		Debug.Log("ON TRIGGER END");
		// There is no filter on the entering collider, so any object ends the level.
		if(evtEndLevel != null)
		{
			evtEndLevel(this);
		}
	}
	
	public void EndLevel ()
	{
		if(evtEndLevel != null)
		{
			evtEndLevel(this);
		}
	}
	
}
