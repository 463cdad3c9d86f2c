/*
 * Wires the in-game HUD buttons by child name. Retry asks GameManager to rebuild the pillars, and
 * stop slides the start panel back to x 0. Shop activates the shop panel, loads its coin label
 * from the saved "Gold" value and slides it in. ShowLevel updates the level label.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : MonoBehaviour
{
    public GameObject startPanel;
    public GameObject shopPanel;
    public Text levelText;

    // Start is called before the first frame update
    void Start()
    {
        // Buttons are found by child name, so renaming RetryBtn, StopBtn or ShopBtn in the
        // hierarchy breaks this wiring.
        transform.Find("RetryBtn").GetComponent<Button>().onClick.AddListener(()
       =>
        {
            GameManager.instance.InstantiatePillars();
        });

        transform.Find("StopBtn").GetComponent<Button>().onClick.AddListener(()
        =>
        {
            startPanel.transform.DOLocalMoveX(0, 0.3f);
        });

        transform.Find("ShopBtn").GetComponent<Button>().onClick.AddListener(()
       =>
        {
            shopPanel.SetActive(true);
            // ShopPanel reads its coin balance back from this label when buying, so it must be
            // filled before the shop is used.
            ShopPanel.instance.coinText.text = PlayerPrefs.GetInt("Gold").ToString();
            shopPanel.transform.DOLocalMoveX(0, 0.2f);
        });
    }

    public void ShowLevel(int level)
    {
        levelText.text = "Level  " + level;
    }
}
