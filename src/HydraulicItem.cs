/*
 * A JointItem that either slides a support along one local axis or, when linked to a RotationItem,
 * re-aims it toward a target transform. Without a rotation target, BeginAction sets speed and
 * direction and starts every configured sub-joint; Update or FixedUpdate, chosen by updateType,
 * then steps actionCurrentValue into itemSupportRoot.localPosition until it touches actionLimit,
 * and EndAction reports this item. The end callback fires once this item and all sub-joints have
 * reported. With a rotation target, FreshItem re-aims the root whenever the rotation value
 * changes, then refreshes connectedItems.
 */
using System.Collections.Generic;
using DG.Tweening;
using System;
using UnityEngine;

public class HydraulicItem : JointItem
{
    public Transform itemSupportRoot;
    public Transform itemSupportTarget;
    /// <summary>
    /// Plane snaps the chosen axis onto the root-to-target line at once; Word3D turns the root
    /// gradually, limited by word3dRotationMaxAngleDeltaOffset.
    /// </summary>
    public HydraulicType hydraulicType = HydraulicType.Plane;
    public Vector3 targetNormal;

    public float angleOffset;
    public float angleSignOffset;
    /// <summary>
    /// The first Word3D pass clamps to ten times this value and the second to this value, both then
    /// scaled by deltaTime.
    /// </summary>
    public float word3dRotationMaxAngleDeltaOffset = 2.5f;//Word3D旋转最大角度偏移

    public RotationItem itemSupportRotationTarget;
    /// <summary>
    /// Last value read from itemSupportRotationTarget; FreshItem only re-aims when the current
    /// value differs from it.
    /// </summary>
    public float itemSupportRotationTargetCurrentValue;

    public float actionSpeed;

    public bool rotationAdjust;
    public float rotationAdjustValue;

    /// <summary>
    /// 子关节
    /// </summary>
    public List<JointItemConfigure> subJointItem;
    /// <summary>
    /// Objects that have reported finishing since the last BeginAction, this object included;
    /// cleared at each BeginAction.
    /// </summary>
    public List<GameObject> subJointItemFinishGameObject = new List<GameObject>();
    /// <summary>
    /// 外部链接
    /// </summary>
    public JointItem[] connectedItems;

    /// <summary>
    /// Editor default: the root is this transform and the target is a sibling whose name has "Root"
    /// replaced by "Target", so "ArmRoot" looks for "ArmTarget"; Find gives null when no such
    /// sibling exists.
    /// </summary>
    void Reset()
    {
        itemSupportRoot = transform;
        if (transform.parent != null)
        {
            itemSupportTarget = transform.parent.Find(name.Replace("Root", "Target"));
        }
    }

    // Use this for initialization
    void Start()
    {
        // Word3D turns by Euler angles, so its current value starts from the local rotation
        // instead of a position.
        if (itemSupportRotationTarget != null)
        {
            if (hydraulicType == HydraulicType.Word3D)
            {
                actionCurrentValue = transform.localRotation.eulerAngles;
            }
        }
    }

    void Update()
    {
        // Only one of Update and FixedUpdate does work, chosen by updateType; a linked item
        // re-aims, otherwise the support steps along its axis.
        if (this.updateType == UpdateType.Normal)
        {
            if (itemSupportRotationTarget != null)
            {
                FreshItem();
            }
            else
            {
                StepAction(actionDirection);
            }
        }
    }

    void FixedUpdate()
    {
        if (this.updateType == UpdateType.Fixed)
        {
            if (itemSupportRotationTarget != null)
            {
                FreshItem();
            }
            else
            {
                // The fixed path steps with fixedDeltaTime so speed stays per second.
                StepActionFixed(actionDirection);
            }
        }
    }

    public override void FreshItem()
    {
        if (itemSupportRotationTarget == null)
        {
            return;
        }

        // Exact float comparison: any change in the rotation value, however small, triggers a
        // re-aim.
        if (itemSupportRotationTargetCurrentValue != itemSupportRotationTarget.GetCurrentValue())
        {
            if (hydraulicType == HydraulicType.Plane)
            {
                TowardPlane();
            }
            if (hydraulicType == HydraulicType.Word3D)
            {
                TowardWord3D();
            }
            itemSupportRotationTargetCurrentValue = itemSupportRotationTarget.GetCurrentValue();
            // Connected items are refreshed after this item has moved, so they read its new pose;
            // connectedItems must be assigned whenever a rotation target is set.
            for (int i = 0; i < connectedItems.Length; i++)
            {
                connectedItems[i].FreshItem();
            }
        }
    }
    /// <summary>
    /// 朝向平面y轴方向
    /// </summary>
    void TowardPlane()
    {
        // Direction from root to target, multiplied by actionDirection, so -1 points the axis away
        // from the target.
        targetNormal = ((itemSupportTarget.position - itemSupportRoot.position) * actionDirection).normalized;
        if (xAxis)
        {
            //如果注释掉,有朝右和朝左的区别
            itemSupportTarget.right = targetNormal;
            // The root copies the target's axis so both lie along the same line.
            itemSupportRoot.right = itemSupportTarget.right;

            // rotationAdjustValue then rolls both about the aimed axis by a fixed number of
            // degrees in their own space.
            if (rotationAdjust)
            {
                itemSupportTarget.Rotate(Vector3.right * rotationAdjustValue, Space.Self);
                itemSupportRoot.Rotate(Vector3.right * rotationAdjustValue, Space.Self);
            }
        }
        else if (yAxis)
        {
            //如果注释掉,有朝左和朝右的区别
            itemSupportTarget.up = targetNormal;
            itemSupportRoot.up = itemSupportTarget.up;

            if (rotationAdjust)
            {
                itemSupportTarget.Rotate(Vector3.up * rotationAdjustValue, Space.Self);
                itemSupportRoot.Rotate(Vector3.up * rotationAdjustValue, Space.Self);
            }
        }
        else if (zAxis)
        {
            //如果注释掉,有朝左和朝右的区别
            itemSupportTarget.forward = targetNormal;
            itemSupportRoot.forward = itemSupportTarget.forward;

            if (rotationAdjust)
            {
                itemSupportTarget.Rotate(Vector3.forward * rotationAdjustValue, Space.Self);
                itemSupportRoot.Rotate(Vector3.forward * rotationAdjustValue, Space.Self);
            }
        }
    } 

    /// <summary>
    /// For the flagged axis, measures the angle between the root's axis and the direction from
    /// target to root, takes its sign from a second axis, and turns actionCurrentValue by that
    /// angle clamped and scaled by deltaTime. Each branch runs two passes, re-measuring between
    /// them: the first clamps to ten times the limit, the second to the limit itself. Example with
    /// limit 2.5, angle 40 and deltaTime 0.02: the first pass clamps 40 to 25 and turns 0.5
    /// degrees. The x and y branches turn Euler z, the z branch turns Euler x.
    /// </summary>
    void TowardWord3D()
    {
        if (xAxis)
        {
            targetNormal = ((itemSupportRoot.position - itemSupportTarget.position) * actionDirection).normalized;
            angleOffset = Vector3.Angle(itemSupportRoot.right, targetNormal);
            angleSignOffset = Vector3.Angle(itemSupportRoot.up, targetNormal);

            // When the direction lies within 90 degrees of the root's up, the turn is negative.
            if(angleSignOffset < 90)
            {
                angleOffset *= -1;
            }
            angleOffset = Mathf.Clamp(angleOffset, -word3dRotationMaxAngleDeltaOffset*10, word3dRotationMaxAngleDeltaOffset*10);
            // Scaling after the clamp makes the limit a rate in degrees per second.
            angleOffset *= Time.deltaTime;

            actionCurrentValue.z += angleOffset;
            itemSupportRoot.localRotation = Quaternion.Euler(actionCurrentValue);
            // The target copies the root's world rotation so both stay aligned for the next
            // measurement.
            itemSupportTarget.rotation = itemSupportRoot.rotation;

            targetNormal = ((itemSupportRoot.position - itemSupportTarget.position) * actionDirection).normalized;
            angleOffset = Vector3.Angle(itemSupportRoot.right, targetNormal);
            angleSignOffset = Vector3.Angle(itemSupportRoot.up, targetNormal);

            if (angleSignOffset < 90)
            {
                angleOffset *= -1;
            }
            // Second, finer pass measured after the first turn, clamped to the limit itself: with
            // limit 2.5 and deltaTime 0.02 it adds at most 0.05 degrees.
            angleOffset = Mathf.Clamp(angleOffset, -word3dRotationMaxAngleDeltaOffset, word3dRotationMaxAngleDeltaOffset);
            angleOffset *= Time.deltaTime;
            actionCurrentValue.z += angleOffset;
            itemSupportRoot.localRotation = Quaternion.Euler(actionCurrentValue);
            itemSupportTarget.rotation = itemSupportRoot.rotation;
        }
        else if (yAxis)
        {
            targetNormal = ((itemSupportRoot.position - itemSupportTarget.position) * actionDirection).normalized;
            angleOffset = Vector3.Angle(itemSupportRoot.up, targetNormal);
            angleSignOffset = Vector3.Angle(itemSupportRoot.right, targetNormal);

            // In this branch the turn is negative when the direction is more than 90 degrees from
            // the root's right.
            if (angleSignOffset > 90)
            {
                angleOffset *= -1;
            }
            angleOffset = Mathf.Clamp(angleOffset, -word3dRotationMaxAngleDeltaOffset*10, word3dRotationMaxAngleDeltaOffset* 10);
            angleOffset *= Time.deltaTime;
            actionCurrentValue.z += angleOffset;
            itemSupportRoot.localRotation = Quaternion.Euler(actionCurrentValue);
            itemSupportTarget.rotation = itemSupportRoot.rotation;

            targetNormal = ((itemSupportRoot.position - itemSupportTarget.position) * actionDirection).normalized;
            angleOffset = Vector3.Angle(itemSupportRoot.up, targetNormal);
            angleSignOffset = Vector3.Angle(itemSupportRoot.right, targetNormal);

            if (angleSignOffset > 90)
            {
                angleOffset *= -1;
            }
            angleOffset = Mathf.Clamp(angleOffset, -word3dRotationMaxAngleDeltaOffset, word3dRotationMaxAngleDeltaOffset);
            angleOffset *= Time.deltaTime;
            actionCurrentValue.z += angleOffset;
            itemSupportRoot.localRotation = Quaternion.Euler(actionCurrentValue);
            itemSupportTarget.rotation = itemSupportRoot.rotation;
        }
        else if (zAxis)
        {
            targetNormal = ((itemSupportRoot.position - itemSupportTarget.position) * actionDirection).normalized;
            angleOffset = Vector3.Angle(itemSupportRoot.forward, targetNormal);
            angleSignOffset = Vector3.Angle(itemSupportRoot.up, targetNormal);

            // Here the sign comes from the angle to the root's up, with the turn negative beyond
            // 90 degrees.
            if (angleSignOffset > 90)
            {
                angleOffset *= -1;
            }
            angleOffset = Mathf.Clamp(angleOffset, -word3dRotationMaxAngleDeltaOffset * 10, word3dRotationMaxAngleDeltaOffset * 10);
            angleOffset *= Time.deltaTime;
            // This branch turns Euler x instead of z.
            actionCurrentValue.x += angleOffset;
            itemSupportRoot.localRotation = Quaternion.Euler(actionCurrentValue);
            itemSupportTarget.rotation = itemSupportRoot.rotation;

            targetNormal = ((itemSupportRoot.position - itemSupportTarget.position) * actionDirection).normalized;
            angleOffset = Vector3.Angle(itemSupportRoot.forward, targetNormal);
            angleSignOffset = Vector3.Angle(itemSupportRoot.up, targetNormal);

            if (angleSignOffset > 90)
            {
                angleOffset *= -1;
            }
            angleOffset = Mathf.Clamp(angleOffset, -word3dRotationMaxAngleDeltaOffset, word3dRotationMaxAngleDeltaOffset);
            angleOffset *= Time.deltaTime;
            actionCurrentValue.x += angleOffset;
            itemSupportRoot.localRotation = Quaternion.Euler(actionCurrentValue);
            itemSupportTarget.rotation = itemSupportRoot.rotation;
        }
    }

    /// <summary>
    /// Does nothing while the game is stopped or over, or when action is 0. Otherwise moves the
    /// first flagged axis by actionSpeed*action*fixedDeltaTime, clamps it to actionLimit and ends
    /// the action when the value touches either limit. Example: speed 2, action 1, step 0.02, x at
    /// 0.97 with limit (0,1): 1.01 clamps to 1, which ends the action.
    /// </summary>
    public void StepActionFixed(int action)
    {
        if(GameData.isStop || GameData.isGameOver)
        {
            return;
        }
        if (action != 0)
        {
            if (xAxis)
            {
                actionCurrentValue.x += actionSpeed * action * Time.fixedDeltaTime;
                actionCurrentValue.x = Mathf.Clamp(actionCurrentValue.x, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.x))
                {
                    EndAction();
                }
            }
            else if (yAxis)
            {
                actionCurrentValue.y += actionSpeed * action * Time.fixedDeltaTime;
                actionCurrentValue.y = Mathf.Clamp(actionCurrentValue.y, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.y))
                {
                    EndAction();
                }
            }
            else if (zAxis)
            {
                actionCurrentValue.z += actionSpeed * action * Time.fixedDeltaTime;
                actionCurrentValue.z = Mathf.Clamp(actionCurrentValue.z, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.z))
                {
                    EndAction();
                }
            }
            // The whole vector is written, so the unflagged components keep the values Init
            // captured.
            itemSupportRoot.localPosition = actionCurrentValue;
        }
    }

    /// <summary>
    /// Same stepping as StepActionFixed, scaled by Time.deltaTime for the Update path.
    /// </summary>
    public void StepAction(int action)
    {
        if (GameData.isStop || GameData.isGameOver)
        {
            return;
        }
        if (action != 0)
        {
            if (xAxis)
            {
                actionCurrentValue.x += actionSpeed * action * Time.deltaTime;
                actionCurrentValue.x = Mathf.Clamp(actionCurrentValue.x, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.x))
                {
                    EndAction();
                }
            }
            else if (yAxis)
            {
                actionCurrentValue.y += actionSpeed * action * Time.deltaTime;
                actionCurrentValue.y = Mathf.Clamp(actionCurrentValue.y, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.y))
                {
                    EndAction();
                }
            }
            else if (zAxis)
            {
                actionCurrentValue.z += actionSpeed * action * Time.deltaTime;
                actionCurrentValue.z = Mathf.Clamp(actionCurrentValue.z, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.z))
                {
                    EndAction();
                }
            }
            itemSupportRoot.localPosition = actionCurrentValue;
        }
    }

    public override void Init()
    {
        // Captures the current local position as the starting value for stepping.
        actionCurrentValue = itemSupportRoot.localPosition;

        if (itemSupportRotationTarget != null)
        {
            if (hydraulicType == HydraulicType.Word3D)
            {
                // Word3D turns from its Euler angles, as in Start.
                actionCurrentValue = itemSupportRoot.localRotation.eulerAngles;
            }
            // A linked item re-aims at once, though FreshItem still skips this when the rotation
            // value equals the stored one.
            FreshItem();
        }
    }

    public override void BeginAction(int targetDirect, Action<GameObject> callBack = null)
    {
        if(actionTargetTime != 0)
        {
            // Speed covers the whole limit range in actionTargetTime: limits (0,3) and time 1.5
            // give 2 units per second; with time 0 the previous actionSpeed stays.
            actionSpeed = (actionLimit.y - actionLimit.x) / actionTargetTime;
        }
        endActionCallBack = callBack;
        // A linked item takes no direction and starts no sub-joints; only its callback is stored.
        if (itemSupportRotationTarget == null)
        {
            actionDirection = targetDirect;

            subJointItemFinishGameObject.Clear();
            for (int i=0;i< subJointItem.Count;i++)
            {
                // FinishItem is each sub-joint's callback, so its completion counts toward the
                // total this item waits for.
                subJointItem[i].BeginAction(FinishItem, actionDirection);
            }
        }
    }

    public override void EndAction()
    {
        // Zeroing the direction stops further stepping, and this object reports itself as
        // finished.
        if (itemSupportRotationTarget == null)
        {
            actionDirection = 0;
            FinishItem(this.gameObject);
        }
    }

    /// <summary>
    /// 检测是否已经到达边缘
    /// </summary>
    public bool CheckEndActionFlag(float value)
    {
        // Inclusive at both ends, so a value clamped exactly onto a limit counts as reached.
        return value <= actionLimit.x || value >= actionLimit.y;
    }

    public void FinishItem(GameObject item)
    {
        subJointItemFinishGameObject.Add(item);
        // The callback needs one report per sub-joint plus this item's own: two sub-joints need
        // three reports. With >=, every report after that calls it again.
        if (subJointItemFinishGameObject.Count >= subJointItem.Count + 1)
        {
            if (endActionCallBack != null)
            {
                endActionCallBack(this.gameObject);
            }
        }
    }
}

/// <summary>
/// Per-child settings written onto the child's limit and time just before the child is started.
/// </summary>
[Serializable]
public class JointItemConfigure
{
    public JointItem item;
    public Vector2 targetLimit;
    public int targetDirection = 1;
    public float targetTime = 1;

    public void BeginAction(Action<GameObject> callBack, int parentDirection = 0)
    {
        item.actionLimit = targetLimit;
        item.actionTargetTime = targetTime;
        // A parent direction of 0 counts as 1, so the child's targetDirection is used as is; a
        // parent of -1 reverses it.
        if (parentDirection == 0)
        {
            parentDirection = 1;
        }
        item.BeginAction(targetDirection * parentDirection, callBack);
    }
}

public enum HydraulicType
{
    Plane,
    Word3D
}
