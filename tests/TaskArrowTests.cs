using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Level;

public class TaskArrowTests : Scene
{
    static void AssertPointsAlong(Vector3 expected, TaskArrowListControl taskArrows)
    {
        Assert.True(Vector3.Angle(expected, taskArrows.taskArrowControls.transform.forward) < 0.01f);
    }

    [Fact]
    public void ArrowLeadsToTheNearestHoleThenToParking()
    {
        Transform car = new GameObject("Car").transform;
        HoleControl low = AddHole("Low", new Vector3(12, 0, 0), 1);
        // High is 11 units away horizontally against Low's 12, and it wins even though it sits 30
        // units up. The height is flattened out of the arrow's direction.
        HoleControl high = AddHole("High", new Vector3(0, 30, 11), 1);
        TaskArrowListControl taskArrows = AddTaskArrows(car, new Vector3(-15, 0, 0), low, high);

        taskArrows.FreshDirection();
        AssertPointsAlong(Vector3.forward, taskArrows);
        Assert.Equal(Vector3.one, taskArrows.transform.localScale);

        high.HasClear = true;
        taskArrows.FreshDirection();
        AssertPointsAlong(Vector3.right, taskArrows);

        low.HasClear = true;
        taskArrows.Hide();
        car.position = new Vector3(-6, 0, 0);
        taskArrows.Show();
        Assert.True(taskArrows.gameObject.activeSelf);
        // With every hole cleared, the arrow aims at final parking: from x -6 toward -15 is along
        // -x.
        AssertPointsAlong(new Vector3(-1, 0, 0), taskArrows);
        Assert.Equal(Vector3.zero, taskArrows.transform.localScale);
    }

    [Fact]
    public void PositionsClampAndWrap()
    {
        TaskArrowListControl taskArrows = AddTaskArrows(new GameObject("Car").transform, Vector3.zero);
        taskArrows.positionList = new List<Vector3> { new Vector3(1, 0, 0), new Vector3(2, 0, 0) };
        taskArrows.scaleList = new List<Vector3> { Vector3.one, new Vector3(2, 2, 2) };
        Transform arrow = taskArrows.taskArrowControls.transform;

        // Index 5 clamps to the last entry, 1, and NextPosition from the last entry wraps to 0.
        taskArrows.SetPosition(5);
        Assert.Equal(1, taskArrows.currentPositionIndex);
        Assert.Equal(new Vector3(2, 0, 0), arrow.localPosition);
        Assert.Equal(new Vector3(2, 2, 2), arrow.localScale);
        taskArrows.NextPosition();
        Assert.Equal(new Vector3(1, 0, 0), arrow.localPosition);
        Assert.Equal(Vector3.one, arrow.localScale);
    }
}
