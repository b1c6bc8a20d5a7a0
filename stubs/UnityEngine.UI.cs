// Stand-in for Unity's UI (UnityEngine.UI), which is not to be had here: an Image and its sprite.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}
