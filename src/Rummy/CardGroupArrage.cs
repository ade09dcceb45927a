/*
 * Pairs an index with a list of card controllers; the constructor starts at index zero with an
 * empty list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rummy
{
    public class CardGroupArrage
    {
        public int index;
        public List<CardController> card_list;
        
        public CardGroupArrage()
        {
            index = 0;
            card_list = new List<CardController>();
            
        }

    }
}
