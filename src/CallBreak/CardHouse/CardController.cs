/*
 * Drives one card in the hand: it follows the pointer while dragged, and when the drag ends it
 * tweens toward the table centre, locks every card of the local player, and 0.05 s later hides
 * itself and reports its name to GameController. Input runs through the EventTrigger on the same
 * object, which stays disabled until EnableCard is called. DisableCard and DisableCardInput both
 * stop input and differ only in the colour they give the first child's Image.
 */
using CallBreak.Animations;
using CallBreak.GamePlay;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CallBreak.CardHouse
{
    public class CardController : MonoBehaviour
    {
        [SerializeField]
        private float _speed = 10;
        /// <summary>
        /// OnPointerUp flips this each time. While it is true, OnPointerDown returns before taking
        /// a new drag offset or re-enabling the Image, so every other press keeps the previous
        /// offset.
        /// </summary>
        internal bool IsSingleClicked;
        Vector3 _dragOffset;
        Camera _cam;
        Vector3 position;
        internal Image CardImg;

        public string myCardName;
        [SerializeField] internal int CardNumber;
        [SerializeField] internal string CardType;

        EventTrigger trigger;

        AnimationManager animationManager = new AnimationManager();
        /// <summary>
        /// Starts at the type's default value and becomes Me on the first drag step; OnPointerDrop
        /// checks it.
        /// </summary>
        States.GameRole ownerShip = new States.GameRole();
        
        void Awake()
        {
            _cam = Camera.main;
            position = transform.position;
        }
        void Start()
        {
            CardImg = GetComponent<Image>();

            trigger = GetComponent<EventTrigger>();

            EventTrigger.Entry entryEndDrag = new EventTrigger.Entry();
            entryEndDrag.eventID = EventTriggerType.EndDrag;
            // Only EndDrag is wired in code. The event system hands drag events a
            // PointerEventData, which is what lets the cast hold.
            entryEndDrag.callback.AddListener((data) => { OnPointerDrop((PointerEventData)data); });
            trigger.triggers.Add(entryEndDrag);
            DisableCardInput();
        }

        public void OnPointerDown()
        {
            if (IsSingleClicked)
            {
                return;
            }
            // Keeps the grab point: the card later follows the pointer plus this offset rather
            // than centring on the pointer.
            _dragOffset = transform.position - GetMousePos();
            GetComponent<Image>().enabled = true;
        }

        public void OnPointerUp()
        {
            if (!IsSingleClicked)
            {
                IsSingleClicked = true;
            }
            else
            {
                IsSingleClicked = false;
            }
        }

        void DoMoveCardLocalPosition()
        {
            
            Debug.Log("DoMoveCardLocalPosition => " + position);
            animationManager.MoveTransformObject(transform, GameController.Instance.CenterPosition, .9f, 0.05f, Ease.Linear);
        }

        internal void ThrowThisCard()
        {
            trigger.enabled = false;
            CardImg.color = GameController.Instance.EnableColor;
            GetComponent<Image>().enabled = false;
            GameController.Instance.SendCardThrowEvent(myCardName);
        }

        public void OnPointerDrag()
        {

            if (trigger.enabled)
            {
                // Moves at most _speed × deltaTime per call. At 10 units/s and 60 fps that is
                // about 0.17 units, so a fast pointer leaves the card trailing.
                transform.position = Vector3.MoveTowards(transform.position, GetMousePos() + _dragOffset, _speed * Time.deltaTime);
            }
            ownerShip = States.GameRole.Me;
        }

        public void OnPointerDrop(PointerEventData data)
        {
            Debug.Log("<color=green>OnPointerDrop:- </color>");
            DoMoveCardLocalPosition();
            GameController.Instance.ThisPlayer.DisableAllCards();

            // Invoke finds the method by this name, so renaming ThrowThisCard stops the throw from
            // ever running.
            Invoke("ThrowThisCard", 0.05f);
            if (ownerShip == States.GameRole.Me)
            {
                Ray ray = Camera.main.ScreenPointToRay(data.position);
                Vector3 cardSpawnPos = ray.GetPoint(Vector2.Distance(transform.position, Camera.main.transform.position));
                cardSpawnPos.z = 100;
                Debug.Log("transform position" + cardSpawnPos + myCardName);
            }

        }
        private Vector3 GetMousePos()
        {
            var mousePos = _cam.ScreenToWorldPoint(Input.mousePosition);
            mousePos.z = 0;
            return mousePos;
        }


        public void DisableCard()
        {
            transform.GetChild(0).GetComponent<Image>().color = GameController.Instance.DisableColor;
            // trigger is set only in Start, so a call before then changes the colour alone.
            if (trigger != null)
            {
                trigger.enabled = false;
            }
        }
        public void DisableCardInput()
        {
            if (trigger != null)
            {
                trigger.enabled = false;
            }
            transform.GetChild(0).GetComponent<Image>().color = GameController.Instance.EnableColor;
        }
        public void EnableCard()
        {
            if (trigger != null)
            {
                trigger.enabled = true;
            }
            transform.GetChild(0).GetComponent<Image>().color = GameController.Instance.EnableColor;
        }
    }
}
