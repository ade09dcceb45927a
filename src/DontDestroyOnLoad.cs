/*
 * Keeps the first object with this component alive across scene loads and destroys any later copy;
 * each Awake also logs the current time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DontDestroyOnLoad : MonoBehaviour
{
    public static DontDestroyOnLoad Inst;
    void Awake()
    {
        print(DateTime.Now.ToString("yyyy-MM-dd-HHmmss"));
        if (Inst == null)
        {
            Inst = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
        
    }
}
