/*
 * Holds a floor object, taken from the first child through the GetCollider context menu, and turns
 * it on or off from context-menu commands; distanceOffset is only stored here.
 */
using UnityEngine;

public class HoleTarget : MonoBehaviour {
    public GameObject targetFloorGameobject;
    public float distanceOffset = 1;
    
    // Use this for initialization
    void Start ()
    {
    
    }
    
    // Update is called once per frame
    void Update ()
    {
    
    }

    [ContextMenu("GetCollider")]
    public void GetTargetFloorGameobject()
    {
        this.targetFloorGameobject = this.transform.GetChild(0).gameObject;
    }

    [ContextMenu("EnableTargetFloor")]
    public void EnableTargetFloor()
    {
        this.targetFloorGameobject.SetActive(true);
    }

    [ContextMenu("DisableTargetFloor")]
    public void DisableTargetFloor()
    {
        this.targetFloorGameobject.SetActive(false);
    }
}
