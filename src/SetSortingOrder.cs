/*
 * On Start, moves every canvas in canvasesRef onto the "popups" sorting layer; each canvas keeps
 * its order within that layer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SetSortingOrder : MonoBehaviour
{
    #region Variables
    [Header("Canvas ref")]
    public List<Canvas> canvasesRef;
    #endregion Variables

    private void Start()
    {
        SetSortingCanvasOrder();
    }

    private void SetSortingCanvasOrder()
    {
        foreach (Canvas canvas in canvasesRef)
        {
            canvas.sortingLayerName = "popups";
        }
    }
}
