using System;
using UnityEngine;
using Xunit;

// The stand-in's scene and clock are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, as a level loads, and builds its objects as the scene would.
/// </summary>
public abstract class Scene
{
    protected Scene()
    {
        PlayerLoop.Clear();
        GameData.isStop = false;
        GameData.isGameOver = false;
    }

    protected static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
        {
            gameObject.transform.SetParent(parent, false);
        }
        return gameObject.AddComponent<T>();
    }

    /// <summary>A hole at position with its stages (all off), arrow, parking stage and stones.</summary>
    protected static HoleControl AddHole(string name, Vector3 position, int stoneCount, int stageCount = 5)
    {
        HoleControl hole = Add<HoleControl>(name);
        hole.transform.position = position;
        hole.holeStates = new GameObject[stageCount];
        for (int i = 0; i < stageCount; i++)
        {
            hole.holeStates[i] = new GameObject(name + " stage " + i);
            hole.holeStates[i].SetActive(false);
        }
        hole.arrowPosition = new GameObject(name + " arrow").transform;
        hole.holeTargetParkingStage = Add<StopStage>(name + " parking");
        hole.holeStoneControl = Add<HoleStoneControl>(name + " stones");
        hole.holeStoneControl.arrow = hole.arrowPosition.gameObject;
        hole.holeStoneControl.stones = new Rigidbody[stoneCount];
        for (int i = 0; i < stoneCount; i++)
        {
            Rigidbody stone = Add<Rigidbody>(name + " stone " + i, hole.holeStoneControl.transform);
            stone.gameObject.AddComponent<Collider>();
            stone.gameObject.AddComponent<MeshRenderer>();
            hole.holeStoneControl.stones[i] = stone;
        }
        return hole;
    }

    /// <summary>The stone enters the hole's trigger, as physics reports it.</summary>
    protected static void Enter(HoleControl hole, Rigidbody stone)
    {
        hole.gameObject.SendMessage("OnTriggerEnter", stone.GetComponent<Collider>());
    }

    protected static TaskArrowListControl AddTaskArrows(Transform car, Vector3 finalParking, params HoleControl[] holes)
    {
        TaskArrowListControl taskArrows = Add<TaskArrowListControl>("Task arrows");
        taskArrows.taskArrowControls = Add<PromotSystem.Event.TaskArrowControl>("Task arrow", taskArrows.transform);
        taskArrows.currentTransform = car;
        taskArrows.bulldozerMissionControls = holes;
        taskArrows.bulldozerFinalParkingStage = Add<StopStage>("Final parking");
        taskArrows.bulldozerFinalParkingStage.transform.position = finalParking;
        return taskArrows;
    }

    protected static void Run(int frames, float seconds = 0.02f)
    {
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Step(seconds);
        }
    }
}
