using UnityEngine;
using Xunit;

public class HoleTests : Scene
{
    HoleControl hole, other;
    GameMain gameMain;
    RotationItem capFrame;

    /// <summary>A level with two holes, its task arrows and the car, loaded by one frame.</summary>
    void BuildLevel(int stoneCount)
    {
        hole = AddHole("Hole", new Vector3(20, 0, 0), stoneCount);
        other = AddHole("Other", new Vector3(-20, 0, 0), 1);
        Car car = Add<Car>("Car");
        capFrame = Add<RotationItem>("Cap frame", car.transform);
        capFrame.zAxis = true;
        capFrame.actionLimit = new Vector2(0, 60);
        capFrame.actionTargetTime = 2;
        car.upCapFrameItem = capFrame;
        car.jointItems = new JointItem[] { capFrame };
        gameMain = Add<GameMain>("GameMain");
        gameMain.holeControls = new[] { hole, other };
        gameMain.taskArrowListControl = AddTaskArrows(car.transform, new Vector3(0, 0, 30), hole, other);
        Run(1);
    }

    [Fact]
    public void HoleFillsStageByStageAndClearsTheLevel()
    {
        BuildLevel(5);
        for (int i = 0; i < 3; i++)
        {
            Enter(hole, hole.holeStoneControl.stones[i]);
        }
        Enter(hole, hole.holeStoneControl.stones[0]);
        Enter(hole, other.holeStoneControl.stones[0]);
        Assert.Equal(new[] { true, true, true, false, false }, System.Array.ConvertAll(hole.holeStates, s => s.activeSelf));
        Assert.Equal(3, hole.triggerStone.Count);

        Enter(hole, hole.holeStoneControl.stones[3]);
        Enter(hole, hole.holeStoneControl.stones[4]);
        Assert.True(hole.holeStates[4].activeSelf);
        Assert.False(hole.HasClear);

        Run(30);
        Assert.True(hole.HasClear);
        Assert.Equal(Vector3.zero, hole.arrowPosition.localScale);
        Assert.True(hole.holeTargetParkingStage.isComplete);
        Assert.False(gameMain.CheckMissionComplete(false));
        Assert.Equal(0, capFrame.actionDirection);

        Enter(other, other.holeStoneControl.stones[0]);
        Run(30);
        Assert.True(gameMain.CheckMissionComplete(false));
        Assert.Equal(1, capFrame.actionDirection);
    }

    [Fact]
    public void IncompleteFinalStopStageHoldsTheCapFrame()
    {
        BuildLevel(1);
        gameMain.levelMission.finalStopStage = Add<StopStage>("Final stop");
        Enter(hole, hole.holeStoneControl.stones[0]);
        Enter(other, other.holeStoneControl.stones[0]);
        Run(30);
        Assert.True(gameMain.CheckMissionComplete(false));
        Assert.Equal(0, capFrame.actionDirection);
    }

    [Fact]
    public void StonesBlinkAndTheArrowSwingsAlongItsForward()
    {
        HoleStoneControl stones = AddHole("Hole", Vector3.zero, 2).holeStoneControl;
        MeshRenderer renderer = stones.stones[1].GetComponent<MeshRenderer>();
        Color grey = new Color(0.7f, 0.7f, 0.7f, 1);
        stones.arrow.transform.Rotate(0, 90, 0);

        Run(15);
        Assert.Equal(Color.white, renderer.material.color);
        Assert.Equal(0.25f, stones.arrow.transform.position.x, 3);
        Run(15);
        Assert.Equal(0.5f, stones.arrow.transform.position.x, 3);
        Run(15);
        Assert.Equal(grey, renderer.material.color);
        Assert.Equal(0.25f, stones.arrow.transform.position.x, 3);
        Run(30);
        Assert.Equal(Color.white, renderer.material.color);
    }

    [Fact]
    public void StonesTurnKinematicAfterTheDelayAndBack()
    {
        HoleStoneControl stones = AddHole("Hole", Vector3.zero, 2).holeStoneControl;
        Rigidbody[] built = stones.stones;
        stones.stones = new Rigidbody[0];
        stones.GetItems();
        Assert.Equal(built, stones.stones);

        stones.DisableRigidbodyDelay(0.5f);
        stones.gameObject.SetActive(false);
        Run(20);
        Assert.False(built[0].isKinematic);
        Run(10);
        Assert.True(built[0].isKinematic && built[1].isKinematic);
        stones.EnableRigidbody();
        Assert.False(built[0].isKinematic || built[1].isKinematic);
    }

    [Fact]
    public void HoleTargetSwitchesItsFirstChild()
    {
        HoleTarget target = Add<HoleTarget>("Target");
        Transform floor = Add<Collider>("Floor", target.transform).transform;
        Add<Collider>("Wall", target.transform);

        target.GetTargetFloorGameobject();
        Assert.Same(floor.gameObject, target.targetFloorGameobject);
        target.DisableTargetFloor();
        Assert.False(floor.gameObject.activeSelf);
        target.EnableTargetFloor();
        Assert.True(floor.gameObject.activeSelf);
    }
}
