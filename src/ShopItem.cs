/*
 * A shop entry that shows one of three state objects. When it is the special type, a click hands
 * its highlight object to ShopItemController. ShopPanel calls ItemInit after a purchase to switch
 * the entry to "Unlock".
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    public ShopItemController shopItemController;

    public int itemType;
    public string itemName;
    public bool isLock;
    public string state;
    public GameObject[] stateObjs;
    private GameObject unlockSelected;

    //状态分为三种，完全锁定，解锁，选中
    //三种按钮大框框
    void Start()
    {
        // The highlight must be a direct child named UnlockSelected, because
        // ShopItemController.GetSelectedItem walks back to this item through its parent.
        unlockSelected = transform.Find("UnlockSelected").gameObject;
        GetComponent<Button>().onClick.AddListener(()
        =>
        {
            OnClickEvent();
        });
        ItemInit(state);
    }

    void OnClickEvent()
    {
        // Items of any other type ignore clicks.
        if(itemType == 1)//特殊按钮
        {
            shopItemController.SetSelectedObject(unlockSelected);
            isLock = true;
        }
    }

    public void ItemInit(string state)
    {
        // Every state object is hidden first, so at most one is visible. A string other than the
        // three cases leaves all of them hidden. stateObjs needs at least three entries.
        for (int i = 0; i < stateObjs.Length; i++)
        {
            stateObjs[i].SetActive(false);
        }
        this.state = state;
        switch (state)
        {
            case "Lock":
                stateObjs[0].SetActive(true);
                break;
            case "Unlock":
                stateObjs[1].SetActive(true);
                break;
            case "Selected":
                stateObjs[2].SetActive(true);
                break;
        }
    }
}
