using UnityEngine;

namespace PromotSystem.Event
{
    /// <summary>
    /// The task arrow itself; TaskArrowListControl turns and places its transform.
    /// </summary>
    public class TaskArrowControl : MonoBehaviour
    {
    }
}
