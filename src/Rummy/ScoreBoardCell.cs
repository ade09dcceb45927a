/*
 * Caches references to the child objects of one score board row, finding each by name when the
 * component wakes, and loads a profile sprite from Resources on request. Inst holds whichever cell
 * woke last. If a lookup throws inside Awake, the exception is printed; fields assigned before it
 * keep their found objects, and later ones keep their inspector values.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class ScoreBoardCell : MonoBehaviour
    {    

        public static ScoreBoardCell Inst;

        public GameObject Index;
        public GameObject UserDetails;
        public GameObject UserName;
        public GameObject CardsRect;
        public GameObject Points;
        public GameObject ArrowIcon;
        public GameObject UserChips;
        public GameObject Result;
        public GameObject winlbl;
        public GameObject ChipsIcon;
        public GameObject TotalScore;
        public GameObject ChipsBg;
        public GameObject FinalScore;
        public Image UserProfilePick;

        void Awake()
        {
            Inst = this;
            try
            {
                Index = transform.Find("NoTxt").gameObject;
                UserDetails = transform.Find("UserDetails").gameObject;
                UserName = UserDetails.transform.Find("UserName").gameObject;
                CardsRect = transform.Find("DisplayCardArea").gameObject;
                Points = transform.Find("PointsTxt").gameObject;
                // ArrowImg and TextBg are nested under ChipsBg, and UserChips and ChipsIcon sit
                // under TextBg.
                GameObject ResultArrowsVal = transform.Find("ChipsBg").gameObject;
                ArrowIcon = ResultArrowsVal.transform.Find("ArrowImg").gameObject;
                GameObject textbg = ResultArrowsVal.transform.Find("TextBg").gameObject;
                UserChips = textbg.transform.Find("UserChips").gameObject;
                Result = transform.Find("ResultTxt").gameObject;
                winlbl = transform.Find("winlbl").gameObject;
                ChipsIcon = textbg.transform.Find("ChipsIcon").gameObject;
                TotalScore = transform.Find("TotalScore").gameObject;
                ChipsBg = transform.Find("ChipsBg").gameObject;
                FinalScore = transform.Find("FinalScore").gameObject;

                GameObject Temp = GameObject.Find("ProfileMask").gameObject;

                // The profile image is the first child three levels deep under UserDetails, so
                // this lookup depends on the order of children in the hierarchy.
                UserProfilePick = transform.Find("UserDetails").transform.GetChild (0).GetChild(0).GetChild(0).GetComponent<Image>();
                

            }
            catch (System.Exception exception)
            {
                print("<Color=red> Score Board Exception>>>>>      </Color>" + exception);
            }
        }

        internal void SetProfile(string url)
        {
            // url is a sprite name inside the LudoAvatarIcons Resources folder, not a web address;
            // an unknown name gives a null sprite.
            UserProfilePick.sprite = Resources.Load<Sprite>("LudoAvatarIcons/" + url);
        }
    }
}
