// Stand-in for the Unity engine, not the engine: the UI parts that the game's scripts fill in. As
// the stand-in's screen, a Text prints "name: text" each time its text changes.
namespace UnityEngine.UI;

public class Slider : MonoBehaviour
{
    public float value, maxValue = 1;
}

public class Text : MonoBehaviour
{
    string shown;

    public string text
    {
        get { return shown; }
        set
        {
            if (value != shown)
            {
                shown = value;
                Debug.Log(name + ": " + value);
            }
        }
    }
}

public class Image : MonoBehaviour
{
    public Sprite sprite;
}
