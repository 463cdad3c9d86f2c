/*
 * Animates a label counting from one integer to another, reachable through the static instance set
 * in Awake. The sequence is created in Start and kept alive after it completes, so later
 * ChangeGold calls can append to it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TextValueChange : MonoBehaviour
{
    public static TextValueChange instance;

    public Text text;
    //分数总体的更改为Sequence
    private Sequence mScoreSequence;
   //新分数
    public int newScore;
    public int dynamicNumber;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        mScoreSequence = DOTween.Sequence();
        mScoreSequence.SetAutoKill(false);
        text.text = newScore.ToString();
    }

    public void ChangeGold(int startValue, int endValue)
    {
        // Each call adds a one-second count.
        StartCoroutine(DigitalAnimation(startValue, endValue));
    }


    IEnumerator DigitalAnimation(int startValue, int endValue)
    {
        //技巧在利用Sequence后可以支持动作叠加
        mScoreSequence.Append(DOTween.To(x =>
        {
            // Floor keeps the label whole while the tween passes fractional values, so 12.7 shows
            // as 12.
            double num = System.Math.Floor(x);
            text.text = "" + num;
        }, startValue, endValue, 1f));
        yield return new WaitForEndOfFrame();
    }
}
