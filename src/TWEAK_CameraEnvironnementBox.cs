/*
 * Builds two thin trigger boxes at the left and right edges of the camera view. A ray through the
 * middle of the right screen edge, limited to 150 units and to the Water layer, gives the right
 * edge. Its x is then mirrored around this object's x to get the left edge. For example, with this
 * object at x = 10 and a hit at x = 18, the left edge is at x = 2.
 */
using UnityEngine;
using System.Collections;

public class TWEAK_CameraEnvironnementBox : MonoBehaviour {

	private int iLayerMask;
	
	private BoxCollider bxCollider;
	
	//Fixed Camera Goes there
	private GameObject goLeft;
	private GameObject goRight;
	
	private void Awake() {
		iLayerMask = 1 << LayerMask.NameToLayer("Water");
		bxCollider = gameObject.GetComponent<BoxCollider>();
		Ray ray = Camera.main.ScreenPointToRay(new Vector2(Screen.width - 1,Screen.height/2));
		RaycastHit hit;
		if (Physics.Raycast(ray,out hit, 150, iLayerMask)) {
			// The boxes are 2 wide, so shifting the centre 1 unit outward puts each box's inner
			// face exactly on the edge point.
			goRight = CreateOneBoundingBox(hit.point + new Vector3(1,0,0), new Vector3(2,20,20));
			Vector3 vLeft = hit.point;
			vLeft.x = transform.position.x - (vLeft.x - transform.position.x);
			goLeft = CreateOneBoundingBox(vLeft - new Vector3(1,0,0), new Vector3(2,20,20));
		}
		bxCollider.enabled = false;
	}

	// Use this for initialization
	private void Start () {	}
		
	private IEnumerator DelayStart() {
		yield return new WaitForSeconds(0.5f);
		
		Ray ray = Camera.main.ScreenPointToRay(new Vector2(Screen.width - 1,Screen.height/2));
		RaycastHit hit;
		if (Physics.Raycast(ray,out hit, 150, iLayerMask)) {
			goRight = CreateOneBoundingBox(hit.point + new Vector3(1,0,0), new Vector3(2,20,20));
			Vector3 vLeft = hit.point;
			vLeft.x = transform.position.x - (vLeft.x - transform.position.x);
			goLeft = CreateOneBoundingBox(vLeft - new Vector3(1,0,0), new Vector3(2,20,20));
		}
		bxCollider.enabled = false;
		
	}
	
	/// <summary>
	/// Creates both boxes here when the raycast in Awake missed.
	/// </summary>
	public void UpdateColliderPosition () {
		// The object's own collider is enabled only while the ray is cast. If the ray misses, the
		// boxes stay where they were.
		bxCollider.enabled = true;
		Ray ray = Camera.main.ScreenPointToRay(new Vector2(Screen.width - 1,Screen.height/2));
		RaycastHit hit;
		if (Physics.Raycast(ray,out hit, 150, iLayerMask)) {
			// Only goRight is checked, and both boxes are created together. Their positions are
			// set just below.
			if (goRight == null) {
				goRight = CreateOneBoundingBox(hit.point, new Vector3(2,20,20));
				goLeft = CreateOneBoundingBox(hit.point, new Vector3(2,20,20));
			}
			goRight.transform.position = hit.point + new Vector3(1,0,0);
			Vector3 vLeft = hit.point;
			vLeft.x = transform.position.x - (vLeft.x - transform.position.x);
			goLeft.transform.position = vLeft - new Vector3(1,0,0);
		}
		bxCollider.enabled = false;
	}
	
	private GameObject CreateOneBoundingBox(Vector3 _vPos, Vector3 _vSize) {
		GameObject go = new GameObject("Bouding Camera Box");
		BoxCollider collider = go.AddComponent<BoxCollider>();
		collider.size = _vSize;
		collider.isTrigger = true;
		// The box is created with its collider disabled. The kinematic, gravity-free rigidbody
		// below keeps physics from moving it.
		collider.enabled = false;
		go.transform.parent = transform;
		go.layer = LayerMask.NameToLayer("TransparentFX");
		go.transform.position = _vPos;
		
		Rigidbody rigidBody = go.AddComponent<Rigidbody>();
		rigidBody.useGravity = false;
		rigidBody.isKinematic = true;
		
		return go;
	}
}
