/*
 * A JointItem that aims its root at targetConnect and stretches it to reach. Every
 * actionTargetTime seconds, on Update or FixedUpdate as updateType selects, FreshItem points the
 * flagged local axis along the direction to targetConnect and sets that axis's scale to distance
 * divided by unitLenght. When targetRotationItem is set, the refresh only happens while that item
 * is moving. BeginAction and EndAction do nothing.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class LineItem : JointItem
{
    public Transform itemRoot;

    public Transform targetConnect;
    public float unitLenght;
    public float freshLeftTime;

    public RotationItem targetRotationItem;

    void Reset()
    {
        itemRoot = transform;
    }

    void Start()
    {
        // Starting at 0 makes the first update refresh at once; with actionTargetTime 0 it
        // refreshes every frame.
        freshLeftTime = 0;
    }

    void Update()
    {
        if(updateType == UpdateType.Normal)
        {
            freshLeftTime -= Time.deltaTime;
            if (freshLeftTime<0)
            {
                freshLeftTime = actionTargetTime;
                FreshItem();
            }
        }
    }
    void FixedUpdate()
    {
        if(updateType == UpdateType.Fixed)
        {
            freshLeftTime -= Time.fixedDeltaTime;
            if (freshLeftTime < 0)
            {
                freshLeftTime = actionTargetTime;
                FreshItem();
            }
        }
    }

    public override void FreshItem()
    {
        if (targetRotationItem == null || (targetRotationItem != null && targetRotationItem.actionDirection != 0))
        {
            if (xAxis)
            {
                // Example: targetConnect 3 units away with unitLenght 0.5 gives a scale of 6 on
                // this axis.
                actionCurrentValue.x = (targetConnect.position - itemRoot.position).magnitude / unitLenght;
                itemRoot.right = (targetConnect.position - itemRoot.position) * actionDirection;
            }
            else if (yAxis)
            {
                actionCurrentValue.y = (targetConnect.position - itemRoot.position).magnitude / unitLenght;
                itemRoot.up = (targetConnect.position - itemRoot.position) * actionDirection;
            }
            else if (zAxis)
            {
                actionCurrentValue.z = (targetConnect.position - itemRoot.position).magnitude / unitLenght;
                itemRoot.forward = (targetConnect.position - itemRoot.position) * actionDirection;
            }
            // The other two scale components keep the values Init captured.
            itemRoot.localScale = actionCurrentValue;
        }
    }

    public override void Init()
    {
        // Captures the current scale so only the flagged axis changes on refresh.
        actionCurrentValue = itemRoot.localScale;
    }

    public override void BeginAction(int direction, Action<GameObject> callBack)
    {
    }

    public override void EndAction()
    {
    }
}
