using UnityEngine;

/// <summary>
/// A parking stage: a hole's own, or the level's final one, marked complete once reached.
/// </summary>
public class StopStage : MonoBehaviour
{
    public bool isComplete;

    public void SetComplete()
    {
        isComplete = true;
    }
}
