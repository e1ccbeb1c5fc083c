// Stand-in for the engine's UI pieces: RectTransform, CanvasGroup and the UI graphics (plain state).
namespace UnityEngine
{
    public class RectTransform : Transform { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic { }
}
