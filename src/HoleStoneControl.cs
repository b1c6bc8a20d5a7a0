/*
 * Owns a set of stone rigidbodies. It blinks their material colour between grey and white every
 * 0.6 seconds and loops an arrow back and forth with HOTween. It also answers whether an object is
 * one of its stones and switches all stones between kinematic and physics-driven, optionally after
 * a delay through DOTween.
 */
using UnityEngine;
using DG.Tweening;

using Holoville.HOTween;
public class HoleStoneControl : MonoBehaviour
{
    public Rigidbody[] stones;
    public GameObject arrow;

    // Use this for initialization
    void Start()
    {
        ShowColor02();

        // The position tween is relative: the arrow moves by half its forward vector and back,
        // yoyo, with -1 loops meaning forever.
        HOTween.To(arrow.transform, 0.6f, new TweenParms().Prop("position", arrow.transform.forward * 0.5f, true).Loops(-1, Holoville.HOTween.LoopType.Yoyo).Ease(EaseType.Linear));
    }
    private void ShowColor01()
    {
        for (int i = 0; i < stones.Length; i++)
        {
            stones[i].gameObject.GetComponent<MeshRenderer>().material.color = new Color(0.7f, 0.7f, 0.7f, 1);
        }
        // ShowColor01 and ShowColor02 schedule each other, so starting either keeps the blink
        // cycling.
        Invoke("ShowColor02", 0.6f);
    }
    private void ShowColor02()
    {
        for (int i = 0; i < stones.Length; i++)
        {
            stones[i].gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
        }
        Invoke("ShowColor01", 0.6f);
    }

    public bool ContainStone(GameObject targetStone)
    {
        for (int i = 0; i < stones.Length; i++)
        {
            if (stones[i].gameObject == targetStone)
            {
                return true;
            }
        }
        return false;
    }

    [ContextMenu("GetItem")]
    public void GetItems()
    {
        // GetComponentsInChildren also includes a Rigidbody on this object itself.
        stones = GetComponentsInChildren<Rigidbody>();
    }

    public void DisableRigidbodyDelay(float seconds)
    {
        DOVirtual.DelayedCall(seconds, DisableRigidbody);
    }

    public void DisableRigidbody()
    {
        for (int i = 0; i < stones.Length; i++)
        {
            stones[i].isKinematic = true;
        }
    }
    public void EnableRigidbody()
    {
        Debug.Log("EnableRigidbody");
        for (int i = 0; i < stones.Length; i++)
        {
            stones[i].isKinematic = false;
        }
    }
}
