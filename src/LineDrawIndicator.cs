using UnityEngine;

/// <summary>
/// Spins the object around its up axis at rotateSpeed degrees per second.
/// </summary>
public class LineDrawIndicator : MonoBehaviour
{
    [SerializeField] private float rotateSpeed;

    private void Update()
    {
        RotateIndicator();
    }

    private void RotateIndicator()
    {
        transform.Rotate(Vector3.up * rotateSpeed * Time.deltaTime);
    }
}
