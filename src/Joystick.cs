using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick: the finger's offset from the base's centre, over the base's radius, is the input,
/// at most 1 long. FixedJoystick, FloatingJoystick and DynamicJoystick build on it.
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public RectTransform background;
    public RectTransform handle;
    public AxisOptions axisOptions = AxisOptions.Both;

    private Vector2 input = Vector2.zero;

    public float Horizontal { get { return axisOptions == AxisOptions.Vertical ? 0 : input.x; } }
    public float Vertical { get { return axisOptions == AxisOptions.Horizontal ? 0 : input.y; } }

    protected virtual void Start()
    {
        handle.anchoredPosition = Vector2.zero;
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 radius = background.sizeDelta / 2;
        input = (eventData.position - (Vector2)background.position) / radius;
        HandleInput(input.magnitude, input.normalized, radius, null);
        handle.anchoredPosition = input * radius;
    }

    /// <summary>
    /// An input longer than 1 keeps only its direction.
    /// </summary>
    protected virtual void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        if (magnitude > 1)
        {
            input = normalised;
        }
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
        handle.anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// A screen point as a position in the base's parent, where the base is placed under a new touch.
    /// </summary>
    protected Vector2 ScreenPointToAnchoredPosition(Vector2 screenPosition)
    {
        return screenPosition - (Vector2)background.parent.position;
    }
}
