using UnityEngine;

/// <summary>
/// The vehicle: readies its arm parts and raises its cap frame when the level's holes are done.
/// </summary>
public class Car : MonoBehaviour
{
    private static Car _instance;

    public JointItem[] jointItems;
    public JointItem upCapFrameItem;

    public static Car GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
        // Each part takes its start values before it steps.
        for (int i = 0; i < jointItems.Length; i++)
        {
            jointItems[i].Init();
        }
    }

    public void BeginUpCapFrameAction()
    {
        upCapFrameItem.BeginAction(1, null);
    }
}
