/*
 * Tracks the single highlighted shop entry, reachable through the static instance set in Awake.
 * SetSelectedObject toggles highlights so at most one is active, and GetSelectedItem maps the
 * highlight back to its ShopItem for buying.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemController : MonoBehaviour
{
    public static ShopItemController instance;

    public GameObject currentObj;

    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    public ShopItem GetSelectedItem()
    {
        if(currentObj != null)
        {
            // The highlight is a child of the item, so the ShopItem is read from its parent.
            return currentObj.transform.parent.GetComponent<ShopItem>();
        }
        else
        {
            return null;
        }
    }

    public void SetSelectedObject(GameObject obj)
    {
        // Clicking the same item again deselects it. Clicking another item hides the old highlight
        // before showing the new one.
        if (currentObj == obj)
        {
            currentObj.SetActive(false);
            currentObj = null;
        }
        else if (currentObj == null)
        {
            currentObj = obj;
            currentObj.SetActive(true);
        }
        else
        {
            currentObj.SetActive(false);
            currentObj = obj;
            currentObj.SetActive(true);
        }
    }
}
