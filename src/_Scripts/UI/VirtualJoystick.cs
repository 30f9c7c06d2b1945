/*
 * Turns touch or mouse drags on a UI image into a two-axis input in the range -1 to 1 and moves
 * the child knob image to match. Releasing resets both to zero, and Vertical and Horizontal fall
 * back to Unity's input axes when the touch value is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler 
{
    public Image backgroundImage;
    public Image joystickImage;
    public Vector3 inputVector;

    // Start is called before the first frame update
    void Start()
    {
        backgroundImage = GetComponent<Image>();
        joystickImage = transform.GetChild(0).GetComponent<Image>();
    }

    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 pos;
        // The local point is divided by the rect size and mapped by *2-1. This gives -1 to 1 when
        // local coordinates run from 0 to the size, as with a bottom-left pivot: (75,25) in a
        // 100x100 rect becomes (0.5,-0.5).
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(backgroundImage.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
            pos.x = (pos.x / backgroundImage.rectTransform.sizeDelta.x);
            pos.y = (pos.y / backgroundImage.rectTransform.sizeDelta.y);

            inputVector = new Vector3(pos.x * 2 - 1, pos.y * 2 - 1);
            // Vectors longer than 1 are normalised, so (1,1) becomes about (0.71,0.71).
            inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;

            // The knob moves at most a third of the background size from its anchor.
            joystickImage.rectTransform.anchoredPosition = new Vector3(inputVector.x * (backgroundImage.rectTransform.sizeDelta.x / 3),inputVector.y * (backgroundImage.rectTransform.sizeDelta.y / 3));
        }
    }

    public virtual void OnPointerDown(PointerEventData ped)
    {
        OnDrag(ped);
    }
    public virtual void OnPointerUp(PointerEventData ped)
    {
        inputVector = Vector3.zero;
        joystickImage.rectTransform.anchoredPosition = Vector3.zero;
    }
    public float Vertical()
    {
        // Each axis falls back on its own, so during a purely horizontal drag the keyboard or
        // gamepad still drives the vertical axis.
        if(inputVector.y != 0)
        {
            return inputVector.y;
        }
        else
        {
            return Input.GetAxis("Vertical");
        }
    }
    public float Horizontal()
    {
        if (inputVector.x != 0)
        {

            return inputVector.x;
        }
        else
        {
            return Input.GetAxis("Horizontal");
        }
    }
}
