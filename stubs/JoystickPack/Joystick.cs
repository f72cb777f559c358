// Stand-in for Joystick Pack's Joystick base class: turns a pointer press or drag on the stick into an input vector
// (Horizontal/Vertical) in background radii, clamped to length 1, and moves the handle to match.
// The stick sits on a screen-space overlay canvas (no camera): screen pixels are world units.
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour
{
    public float Horizontal { get { return input.x; } }
    public float Vertical { get { return input.y; } }

    [SerializeField] protected RectTransform background = null;
    [SerializeField] private RectTransform handle = null;

    private RectTransform baseRect;
    private Vector2 input = Vector2.zero;

    protected virtual void Start()
    {
        baseRect = GetComponent<RectTransform>();
        handle.anchoredPosition = Vector2.zero;
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 center = background.position;
        Vector2 radius = background.sizeDelta / 2;
        Vector2 delta = eventData.position - center;
        input = new Vector2(delta.x / radius.x, delta.y / radius.y);
        HandleInput(input.magnitude, input.normalized, radius, null);
        handle.anchoredPosition = input * radius;
    }

    protected virtual void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        if (magnitude > 1) input = normalised;
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
        handle.anchoredPosition = Vector2.zero;
    }

    // Screen point -> anchored position of the background inside the stick's own rect (centred anchors).
    protected Vector2 ScreenPointToAnchoredPosition(Vector2 screenPosition)
    {
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(baseRect, screenPosition, null, out localPoint);
        return localPoint;
    }
}
