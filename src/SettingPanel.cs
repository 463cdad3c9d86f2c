/*
 * Drives a settings panel. Two ToogleChange toggles, found by child name, switch the audio source
 * on or off and set the isShake flag. The close button scales the panel to zero over 0.2 s, and
 * the static instance exposes isShake.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : MonoBehaviour
{
    public AudioSource audioSource;

    private ToogleChange audioToggle;
    private ToogleChange shakeToggle;
    public bool isShake = true;

    public Button closerBtn;
    public static SettingPanel instance;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Child objects must be named AudioToggle and ShakeToggle; their open and close actions
        // are subscribed here.
        audioToggle = transform.Find("AudioToggle").GetComponent<ToogleChange>();
        shakeToggle = transform.Find("ShakeToggle").GetComponent<ToogleChange>();
        audioToggle.openAction += () =>
        {
            audioSource.enabled = true;
        };

        audioToggle.closerAction += () =>
        {
            audioSource.enabled = false;
        };

        shakeToggle.openAction += () =>
        {
            isShake = true;
        };

        shakeToggle.closerAction += () =>
        {
            isShake = false;
        };
        closerBtn.onClick.AddListener(() =>
        {
            transform.DOScale(Vector3.zero, 0.2f);
        });
    }
}
