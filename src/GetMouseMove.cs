/*
 * Tracks one pointer press as a small state machine: OnPointerDown records the start position only
 * when idle, OnDrag records the current position only while touching, and OnPointerUp returns to
 * idle. Positions come from Input.mousePosition, not from the event data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GetMouseMove : MonoBehaviour, IPointerDownHandler,IDragHandler,IPointerUpHandler
{
  
    private Vector3 currentMousePos;
    private Vector3 mouseToPos;
    float fingerActionSecsitivity = Screen.width * 0.05f;
    Vector3 toVector3;

    float fingerBeginX, fingerBeginY, fingerCurrentX, fingerCurrentY, flingerSegmengtX, flingerSegmengtY;
    float fingerTouchState;
    private int state_null = 0;
    private int state_touch = 1;
    private int state_add=2;
    void Update()
    {
        
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        if (fingerTouchState == state_null) {
            fingerTouchState = state_touch;
            fingerBeginX = Input.mousePosition.x;
            fingerBeginY = Input.mousePosition.y;
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        // A drag without a recorded press leaves the stored positions unchanged.
        if (fingerTouchState != state_touch) {
            return;
        }
        fingerCurrentX = Input.mousePosition.x;
        fingerCurrentY = Input.mousePosition.y;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        fingerTouchState = state_null;
    }

    void ToAddFingerAction() {
    }
    
}
