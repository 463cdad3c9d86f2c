/*
 * Victory screen. Each time it is enabled it resets its pieces to zero scale and plays them in. It
 * shows the gold earned and an optional boosted reward, and advances a progress bar by
 * GameManager.process. Progress is stored as a 0 to 1 fraction under "process" and is written back
 * only when continuing.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VictoryPanel : MonoBehaviour
{
    public Text goldText;
    public Text adText;
    public Transform goldIcon;
    public Transform adPanel;
    public Transform continueImg;
    public Transform getText;
    //进度条
    public Image ScheduleImg;
    public Text ScheduleText;

    private float oldValue;
    void Start()
    {
        oldValue = PlayerPrefs.GetFloat("process");
        // The label shows percent, so a saved 0.25 reads as 25.
        ScheduleText.text = (oldValue*100).ToString();
        ScheduleImg.fillAmount = oldValue;

        transform.Find("ContinueBtn").GetComponent<Button>().onClick.AddListener(()
            =>
        {
            // The continue button passes the success status directly.
            InterstitialCallback("suss");
        });

        transform.Find("AdPanel").GetComponent<Button>().onClick.AddListener(()
            => { Debug.Log("播放广告"); });
        getText.DOScale(new Vector3(1.1f,1.1f,1.1f), 1f).SetLoops(-1, LoopType.Yoyo);
    }
    public void InterstitialCallback(string status)
    {
        // Only "suss" continues the game, saves progress and hides the panel. Any other status
        // only logs an error.
        if (status.Equals("suss"))
        {
            GameManager.instance.VictoryContinueAction();
            SaveValue();
            gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError("广告加载失败！");
        }
    }

    void OnEnable()
    {
        GameManager.instance.CreateTemp();
        // Zero scale hides these so LoadTextAnimator can grow them back on each victory.
        goldIcon.localScale = Vector3.zero;
        goldText.text = "+"+GameManager.instance.currentGold;
        goldText.transform.localScale = Vector3.zero;
        adPanel.localScale = Vector3.zero;
        continueImg.localScale = Vector3.zero;
        StartCoroutine(LoadTextAnimator());
    }

    IEnumerator LoadTextAnimator()
    {
        goldIcon.DOScale(Vector3.one, 0.3f);
        goldText.transform.DOScale(Vector3.one, 0.3f);
        yield return new WaitForSeconds(0.3f);
        int boost = GameManager.instance.boost;
        float currProcess = GameManager.instance.process;
        // A boost of 0 hides the ad panel. With 50 gold and boost 3 it shows "Get X3" and 150.
        if (boost != 0)
        {
            adPanel.gameObject.SetActive(true);
            getText.GetComponent<Text>().text = "Get X" + boost;
            adText.text = (GameManager.instance.currentGold * boost).ToString();
            adPanel.DOScale(Vector3.one, 0.3f);

        }
        else
        {
            adPanel.gameObject.SetActive(false);
        }
        //老的进度值
        float endValue = ScheduleImg.fillAmount + currProcess;
        ScheduleImg.DOFillAmount(endValue, 2f);
        // The count starts from the label's current percent. A 0.25 bar plus 0.5 gives 0.75, so
        // the bar fills to 0.75 over 2 seconds and TextValueChange counts 25 to 75.
        int num =(int)float.Parse(ScheduleText.text);
        TextValueChange.instance.ChangeGold(num, (int)(endValue*100));
        yield return new WaitForSeconds(0.3f);
        continueImg.DOScale(Vector3.one, 0.3f);
        // Held until SaveValue stores it when the player continues.
        oldValue = endValue;
    }

    void SaveValue()
    {
        PlayerPrefs.SetFloat("process",oldValue);
    }
}
