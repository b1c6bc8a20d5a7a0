// The start: does Unity's part for one level. It builds the objects that the level's scene holds,
// runs frames with the stand-in's loop and delivers each stone's entry into a hole, as physics
// would, printing what the game's own classes report.
using System;
using UnityEngine;

static class Program
{
    static void PrintArrow(TaskArrowListControl taskArrows)
    {
        Console.WriteLine("Task arrow points {0} to {1}", taskArrows.taskArrowControls.transform.forward, taskArrows.currentTargetTransform.name);
    }

    static void Main()
    {
        PlayerLoop.Clear();
        Level level = Level.Build();
        Level.Run(1);
        level.taskArrows.Show();
        PrintArrow(level.taskArrows);

        foreach (HoleControl hole in level.holes)
        {
            foreach (Rigidbody stone in hole.holeStoneControl.stones)
            {
                Level.Enter(hole, stone);
                Console.WriteLine("{0} enters {1}: stage {2} of {3}", stone.name, hole.name, hole.targetState, hole.holeStates.Length - 1);
                Level.Run(10);
            }
            Level.Run(20);
            Console.WriteLine("{0} clear: {1}; its parking stage complete: {2}", hole.name, hole.HasClear, hole.holeTargetParkingStage.isComplete);
            PrintArrow(level.taskArrows);
        }

        Console.WriteLine("Mission complete: {0}; the car raises its cap frame", level.gameMain.CheckMissionComplete(false));
        for (int frame = 1; level.capFrame.actionDirection != 0; frame++)
        {
            Level.Run(1);
            if (frame % 20 == 0 || level.capFrame.actionDirection == 0)
            {
                Console.WriteLine("Cap frame {0:F1} deg, cylinder points {1}, hose scale {2}", level.capFrame.GetCurrentValue(), level.cylinder.transform.right, level.line.transform.localScale);
            }
        }
    }
}
