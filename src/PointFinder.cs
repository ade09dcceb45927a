/*
 * Only holds a Text reference for other code to fill.
 */
using UnityEngine;
using UnityEngine.UI;
public class PointFinder : MonoBehaviour
{
    public Text ValueTxt;
  
}
