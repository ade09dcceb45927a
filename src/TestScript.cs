using UnityEngine;

/// <summary>
/// Copies the tower1 position every frame and logs trigger contacts.
/// </summary>
public class TestScript : MonoBehaviour
{
    [SerializeField] private GameObject tower1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Throws if tower1 is not assigned in the inspector.
        transform.position = tower1.transform.position;
    }

    private void OnTriggerEnter2D(Collider2D collision) 
    {
        Debug.Log(collision.gameObject);
    }

    private void OnMouseDown()
    {

    }
}
