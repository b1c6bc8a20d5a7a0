using UnityEngine;
using Xunit;
using static Level;

public class HoleTests : Scene
{
    [Fact]
    public void HolesFillStageByStageAndClearTheLevel()
    {
        Level level = Build();
        HoleControl north = level.holes[0], east = level.holes[1];
        // One frame runs before any stone enters, so the scene's components have already started.
        Run(1);
        for (int i = 0; i < 3; i++)
        {
            Enter(north, north.holeStoneControl.stones[i]);
        }
        // A repeated stone and a stone from the other hole light no stage.
        Enter(north, north.holeStoneControl.stones[0]);
        Enter(north, east.holeStoneControl.stones[0]);
        Assert.Equal(new[] { true, true, true, false, false }, System.Array.ConvertAll(north.holeStates, s => s.activeSelf));

        Enter(north, north.holeStoneControl.stones[3]);
        Enter(north, north.holeStoneControl.stones[4]);
        Assert.True(north.holeStates[4].activeSelf);
        // Clearing follows the last stage with a delay, and 30 frames (0.6 s) are enough.
        Assert.False(north.HasClear);

        Run(30);
        Assert.True(north.HasClear);
        Assert.Equal(Vector3.zero, north.arrowPosition.localScale);
        Assert.True(north.holeTargetParkingStage.isComplete);
        Assert.Same(east.transform, level.taskArrows.currentTargetTransform);
        // While the east hole is still uncleared, the mission is incomplete and the cap frame
        // stays idle.
        Assert.False(level.gameMain.CheckMissionComplete(false));
        Assert.Equal(0, level.capFrame.actionDirection);

        foreach (Rigidbody stone in east.holeStoneControl.stones)
        {
            Enter(east, stone);
        }
        Run(30);
        Assert.True(level.gameMain.CheckMissionComplete(false));
        Assert.Equal(1, level.capFrame.actionDirection);
        Assert.Equal(1, level.line.transform.localScale.y);
    }

    [Fact]
    public void IncompleteFinalStopStageHoldsTheCapFrame()
    {
        Level level = Build();
        // A final stop stage that is never completed keeps the cap frame at direction 0 even after
        // the mission completes.
        level.gameMain.levelMission.finalStopStage = Add<StopStage>("Final stop");
        Run(1);
        foreach (HoleControl hole in level.holes)
        {
            foreach (Rigidbody stone in hole.holeStoneControl.stones)
            {
                Enter(hole, stone);
            }
        }
        Run(30);
        Assert.True(level.gameMain.CheckMissionComplete(false));
        Assert.Equal(0, level.capFrame.actionDirection);
    }

    [Fact]
    public void StonesBlinkAndTheArrowSwingsAlongItsForward()
    {
        HoleStoneControl stones = AddHole("Hole", Vector3.zero, 2).holeStoneControl;
        MeshRenderer renderer = stones.stones[1].GetComponent<MeshRenderer>();
        Color grey = new Color(0.7f, 0.7f, 0.7f, 1);
        // Turning 90 degrees about y points the arrow's forward along world +x, so the swing shows
        // up in x.
        stones.arrow.transform.Rotate(0, 90, 0);

        // Every 15 frames is 0.3 s: the arrow reads 0.25, 0.5, 0.25. The stone is grey at 0.9 s
        // and white again at 1.5 s.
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
        // Emptied so that GetItems must rebuild the array from the child rigidbodies, in child
        // order.
        stones.stones = new Rigidbody[0];
        stones.GetItems();
        Assert.Equal(built, stones.stones);

        stones.DisableRigidbodyDelay(0.5f);
        // The delay still completes on an inactive object: it has not fired at 0.4 s but has by
        // 0.6 s.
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
        // Only the first child counts as the floor; the wall is ignored.
        Add<Collider>("Wall", target.transform);

        target.GetTargetFloorGameobject();
        Assert.Same(floor.gameObject, target.targetFloorGameobject);
        target.DisableTargetFloor();
        Assert.False(floor.gameObject.activeSelf);
        target.EnableTargetFloor();
        Assert.True(floor.gameObject.activeSelf);
    }
}
