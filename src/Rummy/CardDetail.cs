/*
 * Plain data record for one card, holding its player, name, type, number, deck and a drop-down
 * object, all defaulted by the constructor.
 */
using UnityEngine;
namespace Rummy
{
    public class CardDetail
    {
        public Player player;
        public string name;
        public string type;
        public int number, deck;
        public GameObject DropDown;

        public CardDetail()
        {
            player = new Player();
            name = "";
            type = "";
            number = 0;
            deck = 0;
        }
    }
}
