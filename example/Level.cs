/*
 * Builds the level's objects in code, wires their fields, then drives them. Add makes a named
 * GameObject holding one component, and its AddComponent runs that component's Reset. AddHole and
 * AddTaskArrows build holes and the arrow list on top of Add. Build wires the car's parts first,
 * then the holes, the arrows that aim at them and GameMain, which reads both. Run advances the
 * loop in steps of 0.02 seconds, and Enter hands a stone's Collider to the hole's OnTriggerEnter.
 */
using PromotSystem.Event;
using UnityEngine;

/// <summary>
/// One level's scene, built as Unity would load it: GameMain with two holes and their stones, the
/// task arrows, and the car with its cap frame, the cylinder that follows it and the hose that
/// stretches to it.
/// </summary>
public class Level
{
    public GameMain gameMain;
    public HoleControl[] holes;
    public TaskArrowListControl taskArrows;
    public Car car;
    public RotationItem capFrame;
    public HydraulicItem cylinder;
    public LineItem line;

    /// <summary>
    /// Passing false to SetParent keeps the new object's local values, so it starts at its parent's
    /// origin rather than at the world origin. RotationItem's Reset, run by AddComponent, points
    /// its itemRoot at this object.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
        {
            gameObject.transform.SetParent(parent, false);
        }
        return gameObject.AddComponent<T>();
    }

    /// <summary>Runs frames of 0.02 seconds with the stand-in's loop.</summary>
    public static void Run(int frames)
    {
        // Run(10), as used after each stone, is 0.2 seconds of game time.
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Step(0.02f);
        }
    }

    /// <summary>A hole at position with its five stages (all off), arrow, parking stage and stones.</summary>
    public static HoleControl AddHole(string name, Vector3 position, int stoneCount)
    {
        HoleControl hole = Add<HoleControl>(name);
        hole.transform.position = position;
        hole.holeStates = new GameObject[5];
        for (int i = 0; i < hole.holeStates.Length; i++)
        {
            hole.holeStates[i] = new GameObject(name + " stage " + i);
            hole.holeStates[i].SetActive(false);
        }
        hole.arrowPosition = Add<MeshRenderer>(name + " arrow", hole.transform).transform;
        hole.holeTargetParkingStage = Add<StopStage>(name + " parking", hole.transform);
        hole.holeStoneControl = Add<HoleStoneControl>(name + " stones", hole.transform);
        hole.holeStoneControl.arrow = hole.arrowPosition.gameObject;
        hole.holeStoneControl.stones = new Rigidbody[stoneCount];
        for (int i = 0; i < stoneCount; i++)
        {
            Rigidbody stone = Add<Rigidbody>(name + " stone " + i, hole.holeStoneControl.transform);
            // Enter finds the stone's Collider with GetComponent, so without this line it would
            // deliver null.
            stone.gameObject.AddComponent<Collider>();
            stone.gameObject.AddComponent<MeshRenderer>();
            hole.holeStoneControl.stones[i] = stone;
        }
        return hole;
    }

    /// <summary>The stone enters the hole's trigger, as physics reports it.</summary>
    public static void Enter(HoleControl hole, Rigidbody stone)
    {
        hole.gameObject.SendMessage("OnTriggerEnter", stone.GetComponent<Collider>());
    }

    public static TaskArrowListControl AddTaskArrows(Transform car, Vector3 finalParking, params HoleControl[] holes)
    {
        // The arrow list is a child of the car, so it moves with the car. The final parking stage
        // below has no parent and takes world coordinates.
        TaskArrowListControl taskArrows = Add<TaskArrowListControl>("Task arrows", car);
        taskArrows.taskArrowControls = Add<TaskArrowControl>("Task arrow", taskArrows.transform);
        taskArrows.currentTransform = car;
        taskArrows.bulldozerMissionControls = holes;
        taskArrows.bulldozerFinalParkingStage = Add<StopStage>("Final parking");
        taskArrows.bulldozerFinalParkingStage.transform.position = finalParking;
        return taskArrows;
    }

    public static Level Build()
    {
        Level level = new Level();
        // Add runs only Reset, not Awake, and Car.Awake calls Init on each of jointItems, so the
        // list assigned below must be in place before Awake first runs.
        level.car = Add<Car>("Car");
        Transform car = level.car.transform;

        level.capFrame = Add<RotationItem>("Cap frame", car);
        level.capFrame.transform.localPosition = new Vector3(0, 2, 0);
        level.capFrame.zAxis = true;
        // With actionTargetTime 2, BeginAction sets the speed to (60 - 0) / 2 = 30 degrees a
        // second, which is 0.6 degrees per 0.02-second step, so the frame rises from 0 to 60 in
        // 100 steps.
        level.capFrame.actionLimit = new Vector2(0, 60);
        level.capFrame.actionTargetTime = 2;

        level.cylinder = Add<HydraulicItem>("Cylinder", car);
        level.cylinder.transform.localPosition = new Vector3(-1, 1, 0);
        // The target is a child of the cap frame, 2 units out along its x axis, so it moves as the
        // frame turns; the hose end below works the same way at 3 units.
        level.cylinder.itemSupportTarget = Add<Collider>("Cylinder target", level.capFrame.transform).transform;
        level.cylinder.itemSupportTarget.localPosition = new Vector3(2, 0, 0);
        level.cylinder.itemSupportRotationTarget = level.capFrame;
        level.cylinder.xAxis = true;
        level.cylinder.actionDirection = 1;

        level.line = Add<LineItem>("Hose", car);
        level.line.transform.localPosition = new Vector3(-1, 0.5f, 0);
        level.line.targetConnect = Add<Collider>("Hose end", level.capFrame.transform).transform;
        level.line.targetConnect.localPosition = new Vector3(3, 0, 0);
        level.line.targetRotationItem = level.capFrame;
        level.line.xAxis = true;
        level.line.unitLenght = 1;
        level.line.actionDirection = 1;

        level.car.upCapFrameItem = level.capFrame;
        level.car.jointItems = new JointItem[] { level.capFrame, level.cylinder, level.line };

        level.holes = new[] { AddHole("North hole", new Vector3(0, 0, 20), 5), AddHole("East hole", new Vector3(30, -2, 0), 3) };
        level.taskArrows = AddTaskArrows(car, new Vector3(-25, 0, 0), level.holes);
        level.gameMain = Add<GameMain>("GameMain");
        level.gameMain.holeControls = level.holes;
        level.gameMain.taskArrowListControl = level.taskArrows;
        return level;
    }
}
