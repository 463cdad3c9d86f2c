/*
 * Drives the shop screen: back, buy and ad buttons, items gathered from the content children, and
 * a three-page strip paged by horizontal swipes. Update turns one touch into at most one page
 * change. JudgeMove then tweens the strip to that page, and ChoseColor refreshes the page
 * indicators once the tween ends. Buying spends the balance shown in coinText, which GamePanel
 * fills from the saved "Gold" value when the shop opens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : MonoBehaviour
{
    public static ShopPanel instance;

    public Transform content;
    public System.Collections.Generic.List<ShopItem> shopItems;

    public Button backBtn;
    public Button buyBtn;
    public Button addCoinBtn;
    public Text coinText;
    public Text tittleText;
    public Image[] pageNum = new Image[3];
    //页面
    public GameObject ThreePages;
    private Vector2 firstTouch = Vector2.zero;
    private Vector2 secondTouch = Vector2.zero;
    private bool canMove = true;
    /// <summary>
    /// Stays between 0 and 2, one value per page.
    /// </summary>
    private int pageListIndex;//当前页面的索引
    /// <summary>
    /// Seconds a touch must keep moving before its direction is read.
    /// </summary>
    public float offsetTime = 0.01f;

    enum slideVector
    {
        nullVector,
        left,
        right
    }
    private Vector2 lastPos;
    private Vector2 currentPos;
    private slideVector currentVector;
    private float timer;

    void Awake()
    {
        // Starts on the first page wherever the strip was left in the scene.
        ThreePages.transform.localPosition = Vector3.zero;
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        backBtn.onClick.AddListener(()//返回按钮
        =>
        {
            // x 1080 moves the panel off screen. The page is reset so the shop reopens on page 0.
            transform.DOLocalMoveX(1080, 0.2f);
            pageListIndex = 0;
            JudgeMove();
        });

        buyBtn.onClick.AddListener(CoinBuyItem);
        addCoinBtn.onClick.AddListener(AddCoinByAD);

        for (int i = 0; i < content.childCount; i++)
        {
            Transform tran = content.GetChild(i);
            ShopItem item = tran.GetComponent<ShopItem>();
            shopItems.Add(item);
        }
    }

    void CoinBuyItem()
    {
        ShopItem item = ShopItemController.instance.GetSelectedItem();
        if (item == null) return;
        // The balance is parsed from the label, so coinText must hold a plain integer or int.Parse
        // throws.
        int coins = int.Parse(coinText.text);
        // Each unlock costs 300. With 450 coins the item unlocks and 150 is saved; with 299
        // nothing happens.
        if (coins < 300) return;
        item.ItemInit("Unlock");
        PlayerPrefs.SetInt("Gold", coins - 300);
        coinText.text = PlayerPrefs.GetInt("Gold").ToString();
    }

    void AddCoinByAD()
    {

    }

    void Update()
    {
        if (Input.touchCount == 1) //单个触摸点
        {
            if (Input.touches[0].phase == TouchPhase.Began) //记录左滑距离
            {
                //开始位置
                lastPos = Input.touches[0].position;
                currentPos = Input.touches[0].position;
                // lastPos is kept for the whole touch, so direction is measured from where the
                // finger first landed.
                timer = 0;
            }
            else if (Input.touches[0].phase == TouchPhase.Moved)
            {
                currentPos = Input.touches[0].position;
                timer += Time.deltaTime;
                if (timer > offsetTime)
                {
                    if (currentVector != slideVector.nullVector)//这次触摸已经翻过页  就不管
                    {
                        return;
                    }
                    else
                    {
                        // Moving left of the start point advances a page. From page 1 a left swipe
                        // gives 2, and a further left swipe in a new touch stays at 2 because of
                        // the clamp.
                        currentVector = currentPos.x < lastPos.x ? slideVector.left : slideVector.right;//设置
                        pageListIndex = System.Math.Clamp(pageListIndex + (currentVector == slideVector.left ? 1 : -1), 0, 2);
                    }
                }
                // Before the delay passes this re-tweens to the current page, so the page is
                // unchanged.
                JudgeMove();
            }
            else if (Input.touches[0].phase == TouchPhase.Ended)
            {
                // Clearing the direction lets the next touch turn a page again.
                currentVector = slideVector.nullVector;//设置  事件结束了
                Debug.Log("Click over && Drag over");

            }
        }
    }

    void JudgeMove()
    {
        // Each page is 1080 units wide, so page 2 moves the strip to x -2160.
        ThreePages.transform.DOLocalMoveX(-pageListIndex * 1080, 0.2f).OnComplete(() => { ChoseColor(pageListIndex);});
    }

    void ChoseColor(int index)
    {
        for (int i = 0; i < pageNum.Length; i++)
        {
            // Hides the indicator at index - 1 and shows the rest. Index 2 hides pageNum[1]; index
            // 0 hides none.
            if (i == index - 1)
            {
                pageNum[i].gameObject.SetActive(false);
            }
            else
            {
                pageNum[i].gameObject.SetActive(true);
            }
        }
    }
}
