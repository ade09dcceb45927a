/*
 * Lets the player drag this object with the mouse. The object moves toward the pointer at a capped
 * speed and snaps back to its start position on release.
 */
using UnityEngine;

public class Dragger : MonoBehaviour
{
    [SerializeField] private float _speed = 10f;
    private Vector3 _dragOffset;
    private Camera _cam;
    private Vector3 position;

    private void Awake()
    {
        _cam = Camera.main;
        position = transform.position;

    }

    private void OnMouseDown()
    {
        // Keeping the grab offset stops the object from jumping so that its centre sits under the
        // pointer.
        _dragOffset = transform.position - GetMousePos();
    }

    private void OnMouseDrag()
    {
        transform.position = Vector3.MoveTowards(transform.position, GetMousePos() + _dragOffset, _speed * Time.deltaTime);
    }

    private void OnMouseUp()
    {
        Debug.Log("OnMouseUp");
        transform.position = position;

    }
    private Vector3 GetMousePos()
    {
        var mousePos = _cam.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;
        return mousePos;
    }
}
