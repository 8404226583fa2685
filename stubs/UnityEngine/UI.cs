// Stand-in for Unity's UI components (UnityEngine.UI) that the game's scripts use: a slider's
// value and a text's string. Nothing is drawn; the host reads them.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}
