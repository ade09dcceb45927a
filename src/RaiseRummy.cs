/*
 * Hides its popup by scaling the object to zero rather than deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaiseRummy : MonoBehaviour
{
    public Text[] XDelerTurn;
   

    public void PlayNow()
    {
    }

    public void ClosePopup()
    {
        this.transform.localScale = Vector3.zero;
    }
}
