// Replacement for the on-screen joystick asset: a press or drag gives the offset from the
// joystick's centre over its radius, at most 1 long; release gives zero.
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public float radius = 1;
    private Vector2 input;

    public float Horizontal => input.x;
    public float Vertical => input.y;

    public void OnPointerDown(PointerEventData eventData) => OnDrag(eventData);

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 offset = (eventData.position - (Vector2)transform.position) / radius;
        float length = Vector2.Distance(Vector2.zero, offset);
        input = length > 1 ? offset / length : offset;
    }

    public void OnPointerUp(PointerEventData eventData) => input = Vector2.zero;
}
