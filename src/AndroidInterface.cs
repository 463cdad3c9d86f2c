/*
 * Two unlabeled OnGUI buttons call Java methods on the current Android activity. test2 calls a
 * Java class directly, shows its JSON reply and parses the reply into status.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AndroidInterface : MonoBehaviour
{
    public Text text;
    public Text text2;
    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnGUI()
    {
        // Both buttons look up the running activity through UnityPlayer.currentActivity and call a
        // Java method on it by name.
        if (GUI.Button(new Rect(200,400,800,200), ""))
        {

            using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            jo.Call("test", "啊 这");

        }

        if (GUI.Button(new Rect(400, 800, 800, 200), ""))
        {
            using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            jo.Call("test2", "res");
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    public void test2(string res)
    {
                    text2.text = "执行OnBtnClickAsync方法";
        using AndroidJavaObject unity2Android = new AndroidJavaObject("com.telvarel.unity.Unity2Android");
        // A null reply falls through to the failure message; a non-null reply is first shown raw,
        // then replaced by its ret field.
        string json = unity2Android.Call<string>("test2", "res");
        text2.text = json;
        if (json != null)
        {
            var file = GetData<status>(json);
            text2.text = file.ret.ToString();



        }
        else
        {
            text2.text = "Async失败 异步传值为空";
        }
    }
    
    /// <summary>
    /// Thin generic wrapper over JsonUtility.FromJson.
    /// </summary>
    public static T GetData<T>(string text) where T : class
    {
        return JsonUtility.FromJson<T>(text);
    }


    /// <summary>
    /// Field names must match the JSON keys for JsonUtility to fill them.
    /// </summary>
    [System.Serializable]
	public class status{
		public int ret;
		public string msg;
		public string result;
		public int severTime;
	}
}
