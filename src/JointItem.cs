using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// Base for the arm parts: one active axis among xAxis, yAxis and zAxis, checked in that order,
/// moving within actionLimit.
/// </summary>
public abstract class JointItem: MonoBehaviour
{
    /// <summary>
    /// 行动目标时间
    /// </summary>
    public float actionTargetTime;

    /// <summary>
    /// 动作方向
    /// </summary>
    public int actionDirection;

    /// <summary>
    /// 当前动作数值
    /// </summary>
    public Vector3 actionCurrentValue;

    /// <summary>
    /// 动作数值限制
    /// </summary>
    public Vector2 actionLimit;

    /// <summary>
    /// X轴方向动作
    /// </summary>
    public bool xAxis;

    /// <summary>
    /// Y轴方向动作
    /// </summary>
    public bool yAxis;

    /// <summary>
    /// Z轴方向动作
    /// </summary>
    public bool zAxis;

    /// <summary>
    /// 动作执行回调
    /// </summary>
    public Action<GameObject> endActionCallBack;

    public abstract void Init();
    public abstract void BeginAction(int direction, Action<GameObject> callBack);
    public abstract void EndAction();
    public abstract void FreshItem();
    /// <summary>
    /// Decides whether the subclass steps in Update or FixedUpdate.
    /// </summary>
    public UpdateType updateType = UpdateType.Fixed;
}
