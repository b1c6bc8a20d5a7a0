/*
 * Points a child arrow toward the nearest uncleared hole, or toward the final parking stage once
 * none remain, and hides the arrow by zero scale when the target is near. Show re-aims it before
 * activating it. Preset local positions and scales, collected through editor menu entries, let the
 * arrow be moved between slots by index.
 */
using PromotSystem.Event;
using System.Collections.Generic;
using UnityEngine;

public class TaskArrowListControl : MonoBehaviour
{
    public TaskArrowControl taskArrowControls;

    public Vector3 currentDistanceVector;

    public Transform currentTransform;
    public List<Vector3> positionList, scaleList;

    public bool inHideState;
    public int currentPositionIndex;

    public HoleControl[] bulldozerMissionControls;

    public StopStage bulldozerFinalParkingStage;

    public Transform currentTargetTransform;
    public float currentCarTargetDistance;
    public float currentCloseDistance;

    public bool ignoreHeigh = true;

    public float changeTargetMinOffset = 0.01f;
    public float minDistance = 10f;


    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Resets the search state and scans every hole that is not cleared, keeping the nearest one as
    /// the target before aiming.
    /// </summary>
    public void FreshDirection()
    {
        currentCarTargetDistance = float.MaxValue;
        currentCloseDistance = float.MaxValue;
        currentTargetTransform = null;

        for (int i = 0; i < bulldozerMissionControls.Length; i++)
        {
            if (bulldozerMissionControls[i].HasClear)
                continue;
            currentDistanceVector = currentTransform.position - bulldozerMissionControls[i].TargetArrowTransform.position;
            // Zeroing y makes the choice depend only on ground-plane distance.
            currentDistanceVector.y = 0;

            currentCarTargetDistance = currentDistanceVector.magnitude;
            // A later hole replaces the current best only if it is nearer by at least
            // changeTargetMinOffset. With a best of 5 and an offset of 0.01, a hole at 4.995 fails
            // because it is not at most 4.99, so the earlier hole stays.
            if (currentCarTargetDistance <= currentCloseDistance - changeTargetMinOffset)
            {
                currentCloseDistance = currentCarTargetDistance;
                currentTargetTransform = bulldozerMissionControls[i].TargetArrowTransform;
            }
        }
        if (currentTargetTransform == null && bulldozerFinalParkingStage != null)
            currentTargetTransform = bulldozerFinalParkingStage.transform;


        if (currentTargetTransform != null)
        {
            SetTargetDirection(currentTargetTransform);
            // This check uses full 3D distance, height included, unlike the selection above.
            if (Vector3.Distance(currentTransform.position, currentTargetTransform.position) < minDistance)
                transform.localScale = Vector3.zero;
            else
                transform.localScale = Vector3.one;
        }


    }

    public void SetTargetDirection(Transform taskTransform)
    {
        currentDistanceVector = taskTransform.position - currentTransform.position;
        if (ignoreHeigh)
            currentDistanceVector.y = 0;

        // Only the child arrow rotates; this object's own transform just carries the zero or unit
        // scale.
        taskArrowControls.transform.forward = currentDistanceVector.normalized;
    }



    public void SetPosition(int positionIndex)
    {
        // The clamped index also reads scaleList, so both lists must hold an entry at that index.
        currentPositionIndex = Mathf.Clamp(positionIndex, 0, positionList.Count - 1);
        taskArrowControls.transform.localPosition = positionList[currentPositionIndex];
        taskArrowControls.transform.localScale = scaleList[currentPositionIndex];

    }

    [ContextMenu("Add Current Position To List")]
    public void AddCurrentPosition()
    {
        positionList.Add(taskArrowControls.transform.localPosition);
    }
    [ContextMenu("Add Current Scale To List")]
    public void AddCurrentScale()
    {
        scaleList.Add(taskArrowControls.transform.localScale);
    }


    [ContextMenu("Next Position ")]
    public void NextPosition()
    {
        // Wraps around, so with three positions, index 2 goes back to 0.
        SetPosition((currentPositionIndex + 1) % positionList.Count);
    }


    public void Hide()
    {
        // While inHideState is set, Hide leaves the object active. Show clears the flag.
        if (inHideState)
            return;
        gameObject.SetActive(false);
    }
    public void Show()
    {
        FreshDirection();

        inHideState = false;
        gameObject.SetActive(true);

    }
}
