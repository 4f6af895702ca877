// Stand-in for Unity's UI components (UnityEngine.UI) and for the namespaces the touch buttons
// only name with `using`. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite overrideSprite;
    }

    public class Button : Behaviour
    {
        public Image image;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { AllTime }
}
