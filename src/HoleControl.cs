/*
 * Tracks how many stones of the linked HoleStoneControl have entered this trigger and shows
 * progress by activating a leading run of the holeStates objects. OnTriggerEnter records each new
 * stone once, hides it, passes the collected fraction to SetFillAmount and schedules
 * DelayCheckMissonState half a second later. That check sets HasClear once the last state is
 * shown, which shrinks the arrow to zero scale and completes the parking stage. It then asks
 * GameMain whether the mission and final stop are done before starting the car's cap action.
 */
using UnityEngine;
using System.Collections.Generic;

public class HoleControl : MonoBehaviour
{
    public Transform root;
    public HoleTarget holeTarget;
    public HoleStoneControl holeStoneControl;

    public StopStage holeTargetParkingStage;

    public GameObject[] holeStates;
    public Transform arrowPosition;

    public float fillAmount;
    public int targetState;

    [SerializeField]
    private bool _hasClearFlag;
    public bool HasClear
    {
        get
        {
            return _hasClearFlag;
        }
        set
        {
            _hasClearFlag = value;
            if (_hasClearFlag)
            {
                arrowPosition.transform.localScale = Vector3.zero;

                if (holeTargetParkingStage != null)
                {
                    holeTargetParkingStage.SetComplete();
                }
            }
        }
    }
    public Transform TargetArrowTransform
    {
        get
        {
            return transform;
        }
    }

    public GameObject cone;
    public List<GameObject> triggerStone = new List<GameObject>();

    // Use this for initialization
    public void Start()
    {

    }

    public void SetFillAmount(float percent)
    {
        fillAmount = percent;

        percent = Mathf.Clamp01(percent);
        // Percent is clamped first, then truncated to an index: with five states and 0.6,
        // 0.6*4=2.4 gives state 2, so states 0 to 2 show and 3 and 4 hide.
        targetState = (int)(percent * (holeStates.Length - 1));

        if (targetState >= 0 && targetState < holeStates.Length)
        {
            for (int i = 0; i < holeStates.Length && i <= targetState; i++)
            {
                if (holeStates[i] != null && !holeStates[i].activeInHierarchy)
                {
                    holeStates[i].SetActive(true);
                }
            }
        }
        for (int j = targetState + 1; j < holeStates.Length; j++)
        {
            if (holeStates[j] != null && holeStates[j].activeInHierarchy)
            {
                holeStates[j].SetActive(false);
            }
        }
    }

    public void DelayCheckMissonState()
    {
        if (targetState == holeStates.Length - 1)
        {
            HasClear = true;
        }

        if (GameMain.GetInstance().CheckMissionComplete(true) && GameMain.GetInstance().levelMission.CheckFinalStop())
        {
            Car.GetInstance().BeginUpCapFrameAction();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (holeStoneControl.ContainStone(other.gameObject) && !triggerStone.Contains(other.gameObject))
        {
            triggerStone.Add(other.gameObject);
            // On the last stone exactly 1 is passed, so the final state is always reached.
            if (triggerStone.Count == holeStoneControl.stones.Length)
            {
                SetFillAmount(1);
            }
            else
            {
                SetFillAmount(triggerStone.Count*1.0f / holeStoneControl.stones.Length);
            }
            // Invoke finds the method by its name string, so renaming DelayCheckMissonState would
            // silently stop this check.
            Invoke("DelayCheckMissonState", 0.5f);
            other.gameObject.SetActive(false);
        }
    }
}
