using UnityEngine;
using DG.Tweening;

public class ItemTest : MonoBehaviour {
    public Transform testRoot;
    public float rotationSpeed;

    public RotationItem item;
	// Use this for initialization
	void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
        // Restarts the action every frame.
        item.BeginAction(1, null);
        testRoot.Rotate(0, rotationSpeed * Time.deltaTime, 0);
    }
}
