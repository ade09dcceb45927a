using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine.UI;
using UnityEngine;

namespace Rummy
{
	/// <summary>
	/// Holds resource paths and references to the table objects, and formats chip amounts. The last
	/// instance to run Awake becomes Inst.
	/// </summary>
	public class ITLIONGC : MonoBehaviour
	{
		public static ITLIONGC Inst;

		internal string	DEALCARD		        = "Cards/CardBack";	
		internal string	BOTTOMLINE		        = "Cards/bottomLine";
		internal string DISCARDEDCARD		        = "Cards/DicardedCard";
		internal string WILD			            = "Cards/WildCard";
		internal string	GROUPTYPE_SET			    = "Cards/GroupType_set";
		internal string GROUPTYPE_IMPURE		    = "Cards/GroupType_Impure";	
		internal string GROUPTYPE_PURE		        = "Cards/GroupType_Pure";
		internal string GROUPTYPE_INVALID	        = "Cards/GroupType_Invalid";
		internal string GROUPTYPEBG		            = "Cards/GroupTypeBg";
		internal string PLYINGFOLDER		        = "PlayingPngs/";	
		internal string USERHAND		            = "_Prefab/HandBg";
		internal string GLOW		                = "_Prefab/GreenGlow";
		internal string WINNING_ANIM		        = "_Prefab/WinningAnim";
		internal string TEMP_CHIPS		            = "_Prefab/TempChipsToCut";
		internal string TOTAL_CHIPS		            = "_Prefab/TotalChipsToAdd";

        public GameObject cardBunch;

        public List<GameObject> userList;
        public List<GameObject> my13Cards;


        private void Awake()
        {
            ITLIONGC.Inst = this;

            // GameObject.Find only sees active objects, so "CloseCard", "MyCards" and "Users" must
            // be active when Awake runs.
            cardBunch = GameObject.Find("CloseCard");

            GameObject MyCards = GameObject.Find("MyCards");
            for (int i = 0; i < MyCards.transform.childCount; i++)
            {
                my13Cards.Add(MyCards.transform.GetChild(i).gameObject);
            }

            // Expects "Users" to have at least six children. GetChild throws if there are fewer,
            // and any seats beyond the sixth are ignored.
            for (int i = 0; i < 6; i++)
            {
                userList.Add(GameObject.Find("Users").transform.GetChild(i).gameObject);
            }
        }

        internal Sprite GetSprite(string name)
        {
            Sprite returnValue;

            if(name.Equals("card_back"))
            {
                returnValue = GameModeManager.Inst.CardBackImg;
            }
            else
            {
                // Returns null when no sprite in the list has this exact name.
                returnValue = GameModeManager.Inst.AllCardSprite.Find(x => x.name == name);
            }
            return returnValue;
        }


        internal string format(double no)
        {
            // Rounds to two decimals before splitting, so the integer part used for the digit
            // count is taken from the rounded value.
            double num = Math.Round(no, 2);

            string[] numArray = num.ToString(CultureInfo.InvariantCulture).Split('.');

            int var_part1 = numArray[0].TrimStart('-').Length;

            // Chooses the unit from the count of digits before the decimal point, not counting a
            // leading minus sign. Four or five digits are thousands (K), six or seven are lakhs
            // (L), eight or more are crores (Cr). Fewer than four digits fall through unscaled.
            if (var_part1 >= 4 && var_part1 < 6)  //Thousands
            {
                int precision = (int)UnityEngine.Mathf.Pow(10, 1);
                // Floors after scaling to one decimal, so the value is truncated rather than
                // rounded: 12,345 gives 123.45 after scaling, which floors to 123 and returns
                // "12.3K". The float cast drops precision on very large amounts.
                float numDec = Mathf.Floor((float)num / 1000 * precision);
                double rounded = numDec / (double)precision;
                string str = rounded.ToString() + "K";
                return str;
            } 
            else if (var_part1 >= 6 && var_part1 < 8)  //Lakhs
            {
                int precision = (int)UnityEngine.Mathf.Pow(10, 1);
                // Same truncation in lakhs: 1,234,567 / 100000 * 10 = 123.4567, which floors to
                // 123 and returns "12.3L".
                float numDec = Mathf.Floor((float)num / 100000 * precision);
                double rounded = numDec / (double)precision;
                string str = rounded.ToString() + "L";
                return str;
            }
            else if (var_part1 >= 8)  //Crores
            {
                int precision = (int)UnityEngine.Mathf.Pow(10, 1);
                // Same truncation in crores: 250,000,000 / 10000000 * 10 = 250, which returns
                // "25Cr".
                float numDec = Mathf.Floor((float)num / 10000000 * precision);
                double rounded = numDec / (double)precision;
                string str = rounded.ToString() + "Cr";
                return str;
            }

            return num.ToString();
        }
    }
}
