/*
 * A two-state switch. Each click slides the checkmark to one end and, once the slide finishes,
 * swaps the background sprite and invokes openAction or closerAction. isClick records which side
 * the switch is on.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ToogleChange : MonoBehaviour
{
    public System.Action openAction;
    public System.Action closerAction;

    public Sprite[] sprites;

    private bool isClick;
    private Image Background;
    private Transform Checkmark;

    void Start()
    {
        Background = transform.Find("Background").GetComponent<Image>();
        Checkmark = transform.Find("Checkmark");

        GetComponent<Button>().onClick.AddListener(()
        =>
        {
            if (!isClick)
            {
                // From the starting state the first click moves to x 43 and uses sprites[1], so
                // sprites needs at least two entries.
                Checkmark.DOLocalMoveX(43f, 0.2f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    Background.sprite = sprites[1];
                    // Both actions are invoked without a null check, so they must be assigned
                    // before the first click.
                    closerAction();
                });
            }
            else
            {
                Checkmark.DOLocalMoveX(-56, 0.2f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    Background.sprite = sprites[0];
                    openAction();
                });
            }
            // Flipped at once rather than on completion, so a second click during the 0.2 second
            // slide starts the reverse move.
            isClick = !isClick;
        });
    }
}
