/*
 * Shows actionLog as one text with a blank line between entries; a and b give a, an empty line,
 * then b. Instance is whichever copy woke last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SetAligmentOfText : MonoBehaviour
{

    public static SetAligmentOfText Instance;


    [SerializeField] private Text displayText;

    public List<string> actionLog = new List<string>();

    void Awake()
    {

        Instance = this;
    }

    public void DisplayLoggedText()
    {
        string logAsText = String.Join("\n\n", actionLog.ToArray());
        displayText.text = logAsText;
    }
    

}
