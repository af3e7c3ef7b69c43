/*
 * Makes this object follow a target each frame at a fixed offset, resolving the target once in
 * Start from a root and optional child path.
 */
using UnityEngine;

public class PositionConstraint : MonoBehaviour
{
    private Transform target;
    public Transform targetRoot;
    public string targetPath;
    public bool deactivateOnStart = true;
    public Vector3 offset = Vector3.zero;
    
    void Start() 
    {
        // A root named "Player" is replaced by its Truck's truckGO, so targetPath is searched
        // under that instead.
        if(targetRoot.name == "Player")
        {
            targetRoot = targetRoot.GetComponent<Truck>().truckGO; 
        }
        
        if (!string.IsNullOrEmpty(targetPath))
        {
            target = targetRoot.Find(targetPath).transform;
        }
        else
        {
            target = targetRoot;
        }
        // When set, LateUpdate stays idle until the component is enabled again.
        if (deactivateOnStart)
            enabled = false;
    }

    void LateUpdate()
    {
        transform.position = target.position + offset;
    }
}
