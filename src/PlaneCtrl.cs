using UnityEngine;

public class PlaneCtrl : MonoBehaviour
{
    public static PlaneCtrl instance;
    public GameObject planeUp;
    public GameObject planeMid;
    public GameObject planeDown;
    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// More than 6 shows the upper and lower planes. Otherwise only the middle plane is turned on,
    /// and the others keep whatever state they had.
    /// </summary>
    public void JudgePlane(int i)
    {
        if(i>6){
            planeUp.SetActive(true);
            planeDown.SetActive(true);
            planeMid.SetActive(false);
        }
        else{
            planeMid.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
