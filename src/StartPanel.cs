/*
 * Start slides this panel off to x 1080 in 0.3 seconds, and the settings button grows the settings
 * panel to full scale in 0.2 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StartPanel : MonoBehaviour
{
    public Button startBtn;
    public Button settingBtn;
    public GameObject settingPanel;

    void Start()
    {
        startBtn.onClick.AddListener(()
        =>
        {
            transform.DOLocalMoveX(1080, 0.3f);
        });

        settingBtn.onClick.AddListener(()
        =>
        {
            settingPanel.transform.DOScale(Vector3.one, 0.2f);
        });
    }
}
