// UnityEngine stand-in (part of stubs/, replacing the Unity engine which can't be had):
// UnityEngine.EventSystems: the pointer handler interface and event data.

namespace UnityEngine.EventSystems;

public class UIBehaviour : MonoBehaviour { }
public interface IEventSystemHandler { }
public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
public class EventSystem : UIBehaviour { }
public class BaseEventData { public BaseEventData(EventSystem eventSystem) { } }
public class PointerEventData : BaseEventData
{
	public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	public Vector2 position;
}
