/*
 * Shows or hides the score labels along the board path, and separately toggles a background and
 * FTUE panel from a button. Start groups five serialized Text lists into AllTexts and hides them.
 * OnOffCallingMethod then shifts three sets of RectTransforms and switches every label together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SetScoreValueOnPath : MonoBehaviour
{

    public static SetScoreValueOnPath Instance;

    [SerializeField]
    private List<Text> texts,redTexts, yellowTexts, blueTexts, greenTexts;
    [SerializeField]
    private List<RectTransform> negativeX, negativeY, positiovY;
    [SerializeField]
    private Button ScoreBtn;

    private List<List<Text>> AllTexts = new List<List<Text>>();
    public GameObject Bg, FTUE;


    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        AllTexts.Add(texts);
        AllTexts.Add(redTexts);
        AllTexts.Add(greenTexts);
        AllTexts.Add(yellowTexts);
        AllTexts.Add(blueTexts);
        OnOffCallingMethod(false,0);
    }

    public void OnClickOnOff()
    {

        // The button's half alpha stores the shown state: clicking then hides both panels and
        // restores full alpha, so the colour must stay exactly these values.
        if (ScoreBtn.image.color == new Color(1,1,1,0.5f))
        {

            Bg.SetActive(false);
            FTUE.SetActive(false);
            ScoreBtn.image.color = new Color(1, 1, 1, 1);
        }
        else
        {
            Bg.SetActive(true);
            FTUE.SetActive(true);
            ScoreBtn.image.color = new Color(1, 1, 1, 0.5f);
        }
    }

    public void OnOffCallingMethod(bool IsActive,float waitTime)
    {
        StartCoroutine(OnEnableAllScoreValue(IsActive, waitTime));
    }

    IEnumerator OnEnableAllScoreValue(bool IsValue, float waitTime)
    {
        for (int Index = 0; Index < negativeX.Count; Index++)
        {
            // Shown labels push the three RectTransform sets 3.5 units left, down or up; hidden
            // labels return them to the origin.
            negativeX[Index].localPosition = new Vector3(IsValue ? -3.5f : 0f, 0, 0);
        }
        for (int Index = 0; Index < negativeY.Count; Index++)
        {
            negativeY[Index].localPosition = new Vector3(0, IsValue ? -3.5f : 0f, 0);
        }
        for (int Index = 0; Index < positiovY.Count; Index++)
        {
            positiovY[Index].localPosition = new Vector3(0, IsValue ? 3.5f : 0, 0);
        }
        for(int i=0;i<AllTexts.Count;i++)
        {
            for (int j = 0; j < AllTexts[i].Count; j++)
            {
                AllTexts[i][j].enabled = IsValue;
            }
        }
        yield return new WaitForSeconds(waitTime);
    }
}
