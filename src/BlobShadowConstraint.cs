/*
 * Keeps this shadow object under the truck found at start, at the fixed height offset.y, shifted
 * along the truck's forward and right axes by offset.z and offset.x, and turned only by the
 * truck's yaw.
 */
using UnityEngine;

public class BlobShadowConstraint : MonoBehaviour
{
    Transform target;
	public Vector3 offset;
    // Use this for initialization
    void Start()
    {
		Truck truck = FindObjectOfType(typeof(Truck)) as Truck;
		target = truck.truckGO;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        transform.position = new Vector3(target.position.x, 0 + offset.y, target.position.z) + target.forward * offset.z + target.right * offset.x;
        transform.eulerAngles = new Vector3(0, target.eulerAngles.y, 0);
    }
}
