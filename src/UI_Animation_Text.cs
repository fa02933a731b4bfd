/*
 * DOTween effects for TextMeshPro labels, all over one shared duration: counting a shown number
 * from a start value to an end value, and fading the text's alpha in or out, either once or in an
 * endless loop.
 */
using DG.Tweening;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UI_Animation_Text : MonoBehaviour
{
    [Header("#_____持续时间")]
    [SerializeField] float duration;

    #region #_____文本_数值变化
    [Header("#_____文本_数值变化")]
    [SerializeField] bool isText_ChangeValue;
    [SerializeField] TextMeshProUGUI text_ChangeValue;

    [SerializeField] float changeValue_Start;
    [SerializeField] float changeValue_End;

    public void Text_ChangeValue()
    {
        // The tween writes straight into changeValue_Start, so after one run it equals
        // changeValue_End and another call has nothing left to animate.
        DOTween.To(()
            =>
        {
            return changeValue_Start;
        },
        (x)
            =>
        {
            changeValue_Start = x;
        }, changeValue_End, duration).
                OnUpdate(()
                    =>
                {
                    // FloorToInt shows whole numbers only: 12.7 shows as 12, and the end value
                    // appears only at the last step.
                    text_ChangeValue.text = Mathf.FloorToInt(changeValue_Start).ToString();
                }
                );
    }
    #endregion

    #region #_____透明度变化
    [Header("#_____透明度变化")]
    [SerializeField] bool isFade;
    [SerializeField] TextMeshProUGUI text_Fade;
    [Range(0f, 1f)][SerializeField] float targetAlpha;

    /// <summary>
    /// Forces alpha to 0 first, so the fade-in always runs the full 0 to 1 range.
    /// </summary>
    public void FadeTextTo_InOnEnable()
    {
        // 保存原始颜色
        Color originalColor = text_Fade.color;
        // 设置文字颜色为透明
        text_Fade.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0f);
        // 使用 DOTween 动画将透明度从 0 平滑地变为 1
        text_Fade.DOColor(new Color(originalColor.r, originalColor.g, originalColor.b, 1f), duration);
    }

    public void FadeTextTo_InDisable()
    {
        // 保存原始颜色
        Color originalColor = text_Fade.color;
        // Fades out from the current alpha, not from 1.
        text_Fade.DOColor(new Color(originalColor.r, originalColor.g, originalColor.b, 0f), duration);
    }

    /// <summary>
    /// Same steps as FadeTextTo_InOnEnable.
    /// </summary>
    public void FadeTextTo_InOnEnable_1()
    {
        // 保存原始颜色
        Color originalColor = text_Fade.color;
        // 设置文字颜色为透明
        text_Fade.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0f);
        // 使用 DOTween 动画将透明度从 0 平滑地变为 1
        text_Fade.DOColor(new Color(originalColor.r, originalColor.g, originalColor.b, 1f), duration);
    }

    public void FadeTextTo_InDisable_1()
    {
        // 保存原始颜色
        Color originalColor = text_Fade.color;
        text_Fade.DOColor(new Color(originalColor.r, originalColor.g, originalColor.b, 0f), duration);
    }

    /// <summary>
    /// Fades in, then out, then calls itself again when that finishes, repeating until its tweens
    /// are killed.
    /// </summary>
    void FadeText()
    {
        // 设置文字颜色为透明
        text_Fade.color = new Color(text_Fade.color.r, text_Fade.color.g, text_Fade.color.b, 0f);
        DOTweenModuleUI.DOFade(text_Fade, 1f, duration).
            OnComplete(() =>
            {
                DOTweenModuleUI.DOFade(text_Fade, 0f, duration).OnComplete(FadeText);
            });
    }
    #endregion
}
