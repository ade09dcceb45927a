/*
 * Runs the loading overlay. The logo pulses between its own scale and 0.85 in an endless yoyo, and
 * the loader image spins 5 degrees each frame. The overlay is shown or hidden by scaling its own
 * transform between one and zero. Inst is assigned in Awake so other code can reach it.
 */
using DG.Tweening;
using UnityEngine;

public class LudoLoading : MonoBehaviour
{
    public static LudoLoading Inst;
    public Transform LoaderImage;
    public Transform pribeVoLogo;

    void Awake()
    {
        Inst = this;
    }

    void Start()
    {
        pribeVoLogo.DOScale(new Vector3(0.85f, 0.85f, 0.85f), 0.3f).SetLoops(-1, LoopType.Yoyo);
    }

    // Update is called once per frame
    void Update()
    {
        LoaderImage.transform.Rotate(new Vector3(0f, 0f, -5f));
    }

    internal void OpenLoadingScreen()
    {
        // Opens only from the fully closed state, so repeated calls do not log again.
        if (transform.localScale == Vector3.zero)
        {
            transform.localScale = Vector3.one;
            Debug.Log("<<<<< Open Loading Screen >>>>>");
        }
    }

    internal void CloseL()
    {
        Debug.Log("<<<<< Close Loading Screen >>>>>");
        transform.localScale = new Vector3(0f, 0f, 0f);
    }
}
