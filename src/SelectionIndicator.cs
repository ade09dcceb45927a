/*
 * Shows the second child while the pointer is over this collider and hides it on exit or when the
 * left button is released.
 */
using UnityEngine;

public class SelectionIndicator : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    private void OnMouseEnter()
    {
        transform.GetChild(1).gameObject.SetActive(true);
    }

    private void OnMouseExit()
    {
        transform.GetChild(1).gameObject.SetActive(false);
    }
}
