using UnityEngine;
using System;

/// <summary>
/// The level: its holes, its mission and the task arrow that leads from hole to hole.
/// </summary>
public class GameMain : MonoBehaviour
{
    private static GameMain _instance;

    public HoleControl[] holeControls;
    public LevelMission levelMission = new LevelMission();
    public TaskArrowListControl taskArrowListControl;

    public static GameMain GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// True when every hole has cleared; freshTaskArrow first re-aims the arrow, so a hole that has
    /// just cleared turns it to the next hole or to the final parking stage.
    /// </summary>
    public bool CheckMissionComplete(bool freshTaskArrow)
    {
        if (freshTaskArrow)
        {
            taskArrowListControl.FreshDirection();
        }
        for (int i = 0; i < holeControls.Length; i++)
        {
            if (!holeControls[i].HasClear)
            {
                return false;
            }
        }
        return true;
    }
}

[Serializable]
public class LevelMission
{
    public StopStage finalStopStage;

    /// <summary>
    /// True when the level has no final stop stage, or it is complete.
    /// </summary>
    public bool CheckFinalStop()
    {
        return finalStopStage == null || finalStopStage.isComplete;
    }
}
