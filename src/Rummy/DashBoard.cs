// Rummy's dashboard: the lobby's slide anchors, table chooser and user name.
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    /// <summary>
    /// The lobby dashboard. Side panels slide between its Center and Right anchors, the table
    /// chooser opens over it, and it shows the user's name.
    /// </summary>
    public class DashBoard : MonoBehaviour
    {
        public static DashBoard Inst;

        public GameObject Center;
        public GameObject Right;
        public GameObject ChooseTableBg;
        public Text UserTxt;

        void Awake()
        {
            Inst = this;
        }
    }
}
