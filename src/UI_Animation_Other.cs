/*
 * DOTween effects for a UI object, set up in the Inspector and sharing one duration. They slide
 * sideways and back, move to or from a set local position, scale, shake, and fly clones of a
 * prefab along curved paths. originalPosition and originalScale are recorded only in
 * Move_Around_Start. Until that has run, the reset, scale, shake and move-to-target methods use
 * Vector3.zero as the original.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Animation_Other : MonoBehaviour
{
    [Header("#_____持续时间")]
    [SerializeField] float duration;

    /// <summary>
    /// Number of clones Move_Curve creates per call.
    /// </summary>
    [SerializeField] int objectNumber_Curve = 10;

    [Header("#______移动距离")]
    [SerializeField] float distance;

    [Header("#_____缩放")]
    [SerializeField] float value_ScaleMultiplier = 1.5f;

    Vector3 originalPosition;
    Vector3 originalScale;

    #region #_______移动_来回
    [Space(10)]
    [Header("#_____移动_来回")]
    [SerializeField] bool isMove_Around_Left;

    /// <summary>
    /// Set once, so later calls keep the first recorded position and scale rather than a value
    /// caught in the middle of a tween.
    /// </summary>
    bool isFristRecordInformation;
    #endregion

    #region #_______移动_朝目标位置
    [Header("#_____移动_朝目标位置")]
    [SerializeField] bool isMove_MoveToTarget;
    [SerializeField] Vector3 position_MoveToTarget;
    [SerializeField] GameObject object_MoveToTarget;

    public void Move_TargetPosition_ToCurrent()
    {
        // Snaps to the target first, then tweens back to originalPosition.
        transform.localPosition = position_MoveToTarget;
        transform.DOLocalMove(originalPosition, duration).SetEase(Ease.InOutQuad);
    }

    public void Move_TargetPosition_ToTarget()
    {
        transform.DOLocalMove(position_MoveToTarget, duration).SetEase(Ease.InOutQuad);
        // The coroutine waits as long as the tween, then snaps this object back to
        // originalPosition and deactivates object_MoveToTarget, which may be a different object.
        StartCoroutine(DelayedImplementation_FromCurrentToTargetPosition(duration));
    }

    IEnumerator DelayedImplementation_FromCurrentToTargetPosition(float time)
    {
        yield return new WaitForSeconds(time);
        transform.localPosition = originalPosition;
        object_MoveToTarget.gameObject.SetActive(false);
    }
    #endregion

    #region #_______移动_曲线
    [Header("#_____移动_曲线")]
    [SerializeField] bool isMove_Curve;
    [SerializeField] bool isMove_Curve_PrescribedRoute;
    [SerializeField] RectTransform startPoint_Curve;
    [SerializeField] RectTransform[] middelPosit_Curve;
    [SerializeField] RectTransform endPoint_Curve;
    [SerializeField] GameObject object_Curve;

    public void Move_Curve()
    {
        List<GameObject> coins = new List<GameObject>();

        for (int i = 0; i < objectNumber_Curve; i++)
        {
            // Clones are children of this transform but start at the start point's world position.
            GameObject cloneCoin = Instantiate(object_Curve, startPoint_Curve.position, Quaternion.identity, transform);
            coins.Add(cloneCoin);
        }

        StartCoroutine(Move_Curve_Object_Sequentially(coins));
    }

    IEnumerator Move_Curve_Object_Sequentially(List<GameObject> coins)
    {
        for (int i = 0; i < coins.Count; i++)
        {
            RectTransform objectRectTransform = coins[i].GetComponent<RectTransform>();
            Vector3[] bezierPoints;

            if (isMove_Curve_PrescribedRoute)
            {
                // The path is the start, each middle point in order, then the end; two middle
                // points make four path points.
                bezierPoints = new Vector3[middelPosit_Curve.Length + 2];
                bezierPoints[0] = startPoint_Curve.position;

                for (int j = 0; j < middelPosit_Curve.Length; j++)
                {
                    bezierPoints[j + 1] = middelPosit_Curve[j].position;
                }

                bezierPoints[bezierPoints.Length - 1] = endPoint_Curve.position;
            }
            else
            {
                bezierPoints = new Vector3[3];
                bezierPoints[0] = startPoint_Curve.position;
                // Random control point: x within 100 units of the start on either side, y from 50
                // above the start to 50 below the end. For example, start y 0 and end y 400 give y
                // between 50 and 350.
                bezierPoints[1] = new Vector3
                    (Random.Range(startPoint_Curve.position.x - 100f, startPoint_Curve.position.x + 100f),
                     Random.Range(startPoint_Curve.position.y + 50f, endPoint_Curve.position.y - 50f), 0);
                bezierPoints[2] = endPoint_Curve.position;
            }

            // CatmullRom passes through every point, and each clone destroys itself when its path
            // is done.
            objectRectTransform.DOPath(bezierPoints, duration, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.InOutQuad).OnComplete(
                ()
                =>
                {
                    Destroy(objectRectTransform.gameObject);
                });

            // Clones launch 0.1 s apart, so ten clones start over 0.9 s.
            yield return new WaitForSeconds(0.1f);
        }
    }
    #endregion

    #region #_______物体移动_来回 以及其他
    public void Move_Around_Start()
    {
        //碍事变量先记录下来
        if (!isFristRecordInformation)
        {
            originalPosition = transform.localPosition;
            originalScale = transform.localScale;
            isFristRecordInformation = true;
        }

        // The flag flips the direction: distance 50 goes to x - 50 when it is set and x + 50 when
        // it is not.
        float distanceLoacl = isMove_Around_Left ? -distance : distance;
        Vector3 toPosition = new Vector3(originalPosition.x + distanceLoacl, originalPosition.y, originalPosition.z);
        // The target is measured from the recorded original, so repeated calls don't drift
        // further.
        transform.DOLocalMove(toPosition, duration).SetEase(Ease.InOutQuad);
    }

    public void Move_Aroun_Reset()
    {
        transform.DOLocalMove(originalPosition, duration).SetEase(Ease.InOutQuad);
    }
    #endregion

    #region #_______缩放
    public void Scale_Up()
    {
        // An original scale of 1 with a multiplier of 1.5 tweens to 1.5 on every axis.
        transform.DOScale(originalScale * value_ScaleMultiplier, duration).SetEase(Ease.InOutQuad);
    }

    public void Scale_Reset()
    {
        transform.DOScale(originalScale, duration).SetEase(Ease.InOutQuad);
    }

    [SerializeField] Vector3 value_TargetScale;
    public void Scale_ToTarget()
    {
        transform.DOScale(value_TargetScale, duration).SetEase(Ease.InOutQuad);
    }
    #endregion

    #region #_______抖动
    [Header("#_____抖动")]
    [SerializeField] float value_Strength = 10f;
    [SerializeField] int value_Vibrato = 10;
    [SerializeField] float value_Randomness = 90f;

    public void Shake()
    {
        transform.DOShakePosition(duration, value_Strength, value_Vibrato, value_Randomness).
            SetEase(Ease.OutQuad).
            OnComplete(() =>
            {
                // After the shake, snaps back to originalPosition so no offset is left behind.
                transform.localPosition = originalPosition;
            });
    }
    #endregion
}
