using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Follows the second point of the parent line, which is its end for a two-point line.
/// </summary>
public class LineIndicator : MonoBehaviour
{
    [SerializeField] LineRenderer parentLineRenderer;

    void Start()
    {
        transform.position = parentLineRenderer.GetPosition(1);
    }


    /// <summary>
    /// Updates every frame because the line end moves while it is being drawn.
    /// </summary>
    void Update()
    {
        transform.position = parentLineRenderer.GetPosition(1);
    }
}
