// Stand-in for Unity's event handler interfaces: what a component implements to get pointer, drag, select and submit events.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Apart from select and deselect, these declare no methods here, unlike Unity, where each
    /// interface requires its handler method.
    /// </summary>
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { }
    public interface IPointerExitHandler : IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { }
    public interface IPointerUpHandler : IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { }
    public interface IDragHandler : IEventSystemHandler { }
    public interface IEndDragHandler : IEventSystemHandler { }
    public interface IDropHandler : IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { }
    public interface ICancelHandler : IEventSystemHandler { }
}
