/*
 * Turns itemRoot on one axis toward a limit at a set rate. BeginAction derives actionSpeed so that
 * one action crosses the whole actionLimit range in actionTargetTime seconds, and stores the
 * direction and callback. Update or FixedUpdate, as updateType picks, then calls StepAction each
 * frame, which moves the angle, applies it through FreshItem and calls EndAction at either limit.
 * Init must run first so the angle starts from itemRoot's rotation.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Turning joint: turns itemRoot about its active axis, in degrees, within actionLimit.
/// </summary>
public class RotationItem : JointItem
{
    public Transform itemRoot;

    public float actionSpeed;

    void Reset()
    {
        itemRoot = transform;
    }

    void Update()
    {
        if (updateType == UpdateType.Normal)
        {
            StepAction(actionDirection, Time.deltaTime);
        }
    }

    void FixedUpdate()
    {
        if (updateType == UpdateType.Fixed)
        {
            StepAction(actionDirection, Time.fixedDeltaTime);
        }
    }

    public void StepAction(int action, float deltaTime)
    {
        if (GameData.isStop || GameData.isGameOver || action == 0)
        {
            return;
        }
        // For example, with limits 0 to 60, a speed of 30 and a step of 0.02 s, the sum from 59.8
        // is 60.4, which clamps to 60, and that ends the action.
        float value = Mathf.Clamp(GetCurrentValue() + actionSpeed * action * deltaTime, actionLimit.x, actionLimit.y);
        // Only the first set flag among x, y and z is written, in the same order GetCurrentValue
        // reads them; with no flag set, the angle is never written.
        if (xAxis)
        {
            actionCurrentValue.x = value;
        }
        else if (yAxis)
        {
            actionCurrentValue.y = value;
        }
        else if (zAxis)
        {
            actionCurrentValue.z = value;
        }
        FreshItem();
        if (value <= actionLimit.x || value >= actionLimit.y)
        {
            EndAction();
        }
    }

    /// <summary>
    /// The angle on the active axis.
    /// </summary>
    public float GetCurrentValue()
    {
        if (xAxis)
        {
            return actionCurrentValue.x;
        }
        if (yAxis)
        {
            return actionCurrentValue.y;
        }
        return zAxis ? actionCurrentValue.z : 0;
    }

    public override void Init()
    {
        // Wrapped into [-180, 180), so that limits below 0 hold.
        actionCurrentValue = ExtensionMethod.RepeatVectorBy180(itemRoot.localRotation.eulerAngles);
    }

    public override void BeginAction(int direction, Action<GameObject> callBack)
    {
        if (actionTargetTime != 0)
        {
            actionSpeed = (actionLimit.y - actionLimit.x) / actionTargetTime;
        }
        endActionCallBack = callBack;
        actionDirection = direction;
    }

    public override void EndAction()
    {
        actionDirection = 0;
        if (endActionCallBack != null)
        {
            endActionCallBack(gameObject);
        }
    }

    public override void FreshItem()
    {
        itemRoot.localRotation = Quaternion.Euler(actionCurrentValue);
    }
}
