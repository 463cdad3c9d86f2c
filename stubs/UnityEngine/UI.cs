// Stand-in for Unity's UI (UnityEngine.UI): the members of Text, Image and Button that the game's
// scripts use. Not Unity's code; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
