/*
 * Runs one two-player match. It keeps a shared instance, reacts to socket events for sign-up, a
 * second user, attacks and game over, and turns mouse presses into new attack lines. On sign-up
 * the first player picks a random level and sends its layout and tower healths to the server. The
 * second player loads the received level index, turns the level and towers half a turn, swaps the
 * Tower and EnemyTower tags and applies the received healths. Each frame it runs the start
 * countdown and counts towers by tag to send one game-over message; the server's game-over event
 * then shows the end screen.
 */
using Jalvatix.Socket;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Jalvatix
{
    public class GameManager : MonoBehaviour
    {
        #region Variables

        [SerializeField] private Camera cam;
        /// <summary>
        /// Set by Awake to the first instance; later copies destroy themselves.
        /// </summary>
        public static GameManager gameManagerInstanance;
        [SerializeField] private MousePoint mousePointScript;
        [SerializeField] private Transform GameScene;

        //app start screen
        [SerializeField] private GameObject appStartScreen;
        [SerializeField] private AppStart appStartScript;

        [SerializeField] private GameObject gameOverScreen;
        [SerializeField] private GameObject inGameUI;

        [SerializeField] private GameObject gameStartTextObj;
        [SerializeField] private TextMeshProUGUI gameStartText;

        [SerializeField] private GameObject loadedLevel;

        [SerializeField] private bool gameStart;
        [SerializeField] private bool OpponentLeft;

        public GameObject linePrefab;
        public GameObject enemyLinePrefab;
        [SerializeField] private GameObject attackingTower;
        public bool gameOver;
        /// <summary>
        /// Set in Start and cleared after the first game-over message or on the server's game-over
        /// event, so this instance sends at most one message.
        /// </summary>
        [SerializeField] private bool canSendGameOverData;

        [SerializeField] private string username;
        [SerializeField] private string secondUser;
        [SerializeField] private int playerTowerHealth;
        [SerializeField] private int unclaimedTowerHealht;

        [SerializeField] private string levelName;
        [SerializeField] private List<GameObject> levels;
        [SerializeField] private int levelIndex;
        [SerializeField] private float levelInvertOffset;

        /// <summary>
        /// Number of towers in the loaded level, set during sign-up; CheckForGameOver compares the
        /// tag counts against it.
        /// </summary>
        private int totalTowerCount;
        private int playerTowerCount;
        private int enemyPlayerTowerCount;

        private List<GameObject> towers;

        /// <summary>
        /// Countdown in seconds, started by GameStart; when it runs out, gameStart becomes true and
        /// input is accepted.
        /// </summary>
        [SerializeField] private float timeLeft;
        private bool timerOn = false;

        /// <summary>
        /// Towers and door positions found for the latest opponent attack, kept in fields between
        /// events.
        /// </summary>
        private GameObject attacking_Tower;
        private GameObject attacked_Tower;
        private Tower attacking_Tower_Script;
        private Tower attacked_Tower_Script;
        private Vector3 attacking_Tower_Pos;
        private Vector3 attacked_Tower_Pos;

        private GameObject enemyline;
        private EnemyLinePrefab enemyLineScript;

        private string towerName;

        private Tower towerScript;

        [SerializeField] private TowerStartingHealth towerHealth;
        /// <summary>
        /// Blocks a second press from being handled until a button-up resets it.
        /// </summary>
        private bool mouseButtonPressed;

        /// <summary>
        /// Starting healths for the towers named Tower1 to Tower7, received by the second player in
        /// the level status.
        /// </summary>
        public int tower1, tower2, tower3, tower4, tower5, tower6, tower7;
        #endregion

        #region Awake
        private void Awake()
        {
            // Keeps the first instance as the shared one and destroys the object of any later
            // copy.
            if (gameManagerInstanance != null)
            {
                Destroy(gameObject);
            }
            else
            {
                gameManagerInstanance = this;
            }
        }
        #endregion

        #region Start
        private void Start()
        {
            canSendGameOverData = true;
            SocketConnection.SignUpEvent += SocketConnection_SignUpEvent;
            SocketConnection.AnotherUser += SocketConnection_AnotherUserEvent;
            SocketConnection.AttackEvent += SocketConnection_AttackEvent;
            SocketConnection.GameOverEvent += SocketConnection_GameOverEvent;
        }
        #endregion

        #region Update
        private void Update()
        {
            CheckForGameStart();
            CheckForGameOver();
            GameStartTimerDisplay();

            // Input is read only after the countdown ends, before game over, and while the start
            // screen is hidden.
            if(gameStart && !gameOver && !appStartScreen.activeInHierarchy)
            {
                if(Input.GetMouseButtonDown(0) && !mouseButtonPressed)
                {
                    mouseButtonPressed = true;
                    if(CollidedWithTower())
                    {
                        towerScript = attackingTower.GetComponent<Tower>();
                        // A line is spawned only while attacks remain; for example, a limit of 3
                        // with 2 used allows one more, and a limit of 0 allows none.
                        if(towerScript.GetAttackLimit() > 0 && towerScript.GetNumberOfAttacksUsed() < towerScript.GetAttackLimit())
                        {
                            // The new line is added to the tower's in-use list, which
                            // EnemyLinePrefab searches when it matches opposing lines.
                            towerScript.AddToInUseLineList(Instantiate(linePrefab));
                        }
                    }
                    else if(CollidedWithGround())
                    {
                        // A click on empty space starts a swipe on the MousePoint script;
                        // button-up ends it.
                        mousePointScript.swiping = true;
                    }
                }

                if(Input.GetMouseButtonUp(0))
                {
                    mouseButtonPressed = false;
                    // Releasing clears the selected tower, so the next press has to hit a tower
                    // again.
                    attackingTower = null;
                    mousePointScript.swiping = false;
                    towerScript = null;
                }
            }
        }

        public Vector2 GetMousePosition()
        {
            // Converts the cursor to a world point and drops z.
            return (Vector2) cam.ScreenToWorldPoint(Input.mousePosition);
        }

        public RaycastHit2D Cast2DRayAndGetInfo()
        {
            // A raycast with zero direction only returns a collider that overlaps the cursor
            // point.
            return Physics2D.Raycast(GetMousePosition(), Vector2.zero);
        }

        public bool CollidedWithTower()
        {
            RaycastHit2D hit = Cast2DRayAndGetInfo();
            // Only 'Tower'-tagged towers can be selected, and the hit is stored in attackingTower
            // as a side effect.
            if(hit && hit.collider.CompareTag("Tower"))
            {
                attackingTower = hit.collider.gameObject;
                return true;
            }
            return false;
        }

        public bool CollidedWithGround()
        {
            // Counts as ground only when no collider is under the cursor, so a click on an enemy
            // tower is neither tower nor ground.
            if(!Cast2DRayAndGetInfo())
            {
                return true;
            }
            return false;
        }

        public GameObject GetAttackingTower()
        {
            return attackingTower;
        }
        
        public string GetUsername()
        {
            return username;
        }

        public string GetSecondUser()
        {
            return secondUser;
        }

        public bool GetGameStart()
        {
            return gameStart;
        }

        public void SetOpponentLeft()
        {
            OpponentLeft = true;
        }

        public bool GetOponentLeft()
        {
            return OpponentLeft;
        }

        /// <summary>
        /// Runs each frame once the countdown has ended. It recounts towers by tag and reports a
        /// winner and a loser. With 7 towers, 7 'Tower' or 0 'EnemyTower' makes this player the
        /// winner, while 7 'EnemyTower' or 0 'Tower' makes the opponent the winner; the first test
        /// is checked first.
        /// </summary>
        private void CheckForGameOver()
        {
            if(!gameStart)
            {
                return;
            }
            if(!gameOver)
            {
                playerTowerCount = GameObject.FindGameObjectsWithTag("Tower").Length;
                enemyPlayerTowerCount = GameObject.FindGameObjectsWithTag("EnemyTower").Length;
                if(canSendGameOverData)
                {
                    if(playerTowerCount == totalTowerCount || enemyPlayerTowerCount == 0)
                    {
                        
                        JSONObject data = GameOverData();
                        data.AddField("winner", username);
                        data.AddField("looser", secondUser);
                        SocketConnection.Instance.SendDataToSocket(data);
                        // Cleared so the message goes out once; the end screen waits for the
                        // server's game-over event.
                        canSendGameOverData = false;
                    }
                    else if(enemyPlayerTowerCount == totalTowerCount || playerTowerCount == 0)
                    {
                        JSONObject data = GameOverData();
                        data.AddField("winner", secondUser);
                        data.AddField("looser", username);
                        SocketConnection.Instance.SendDataToSocket(data);
                        canSendGameOverData = false;
                    }

                    
                }
            }
        }

        /// <summary>
        /// Called every frame: shows the start screen while the username is blank and hides it once
        /// sign-up has filled the name in.
        /// </summary>
        private void CheckForGameStart()
        {
            if(string.IsNullOrEmpty(username) || string.IsNullOrWhiteSpace(username))
            {
                appStartScreen.SetActive(true);
            }
            else
            {
                if(appStartScreen.activeInHierarchy)
                {
                    appStartScript.DisableAppStartPanel();
                }
            }
        }

        #region SocketEvents

        /// <summary>
        /// Raised during sign-up for other components: tower health assignment only by the first
        /// player, player info by both players, and opponent info once a second user is known.
        /// </summary>
        public static event Action AssignTowerHealthEvent;
        public static event Action PlayerInfoEvent;
        public static event Action OpponentInfoEvent;

        /// <summary>
        /// Handles the sign-up reply, reading the message and level status from the socket's parsed
        /// root.
        /// </summary>
        public void SocketConnection_SignUpEvent()
        {
            if (SocketConnection.Instance.root.jsonData.msg is Msg Message) {

                username = Message.username;
                secondUser = Message.second_user;
            }

            if(SocketConnection.Instance.root.jsonData.msg.level_status is LevelStatus level_status)
            {
                tower1 = level_status.Tower1;
                tower2 = level_status.Tower2;
                tower3 = level_status.Tower3;
                tower4 = level_status.Tower4;
                tower5 = level_status.Tower5;
                tower6 = level_status.Tower6;
                tower7 = level_status.Tower7;
                playerTowerHealth = level_status.playerTowerHealth;
                levelIndex = level_status.level_name;
                
            }

            // A non-empty second user selects the second-player branch, which reuses the received
            // level index and healths; otherwise this client chooses the level itself.
            if(!string.IsNullOrEmpty(secondUser) || !string.IsNullOrWhiteSpace(secondUser)) //Second player
            {
                loadedLevel = Instantiate(levels[levelIndex], GameScene);
                inGameUI.SetActive(true);
                
                PlayerInfoEvent?.Invoke();
                OpponentInfoEvent?.Invoke();

                gameStartTextObj.SetActive(true);
                InGameUI.Instance.InGameUI_MoveleftAnimation();
                // Turns the level and its background half a turn, matching the turn applied to
                // each tower below.
                InvertLevelForSecondPlayer();

                // The tower list is read after instantiation, so it holds the towers of the level
                // just loaded.
                towers = TowerListInScene.Instance.GetAListOfTowersInScene();
                totalTowerCount = towers.Count;
                
                foreach(GameObject tower in towers)
                {
                    // Turns each tower and swaps its ownership tag, so the first player's towers
                    // become 'EnemyTower' here and the opponent's become 'Tower'.
                    InvertPlayerTowerForSecondUser(tower);

                    towerName = tower.name;
                    towerScript = tower.GetComponent<Tower>();

                    // Unclaimed towers get their health by name; a tower with any other name keeps
                    // its current health.
                    switch(towerName)
                    {
                        case "Tower1":
                            towerScript.setStartingHealth(tower1);
                            break;
                        case "Tower2":
                            towerScript.setStartingHealth(tower2);
                            break;
                        case "Tower3":
                            towerScript.setStartingHealth(tower3);
                            break;
                        case "Tower4":
                            towerScript.setStartingHealth(tower4);
                            break;
                        case "Tower5":
                            towerScript.setStartingHealth(tower5);
                            break;
                        case "Tower6":
                            towerScript.setStartingHealth(tower6);
                            break;
                        case "Tower7":
                            towerScript.setStartingHealth(tower7);
                            break;
                        case null:
                            Debug.Log("its in default log " + towerName);
                            break;
                        default:
                            break;
                    }

                    // Owned towers of either side then take playerTowerHealth, overriding any
                    // value set by name above.
                    if(tower.CompareTag("Tower") || tower.CompareTag("EnemyTower"))
                    {
                        towerScript.setStartingHealth(playerTowerHealth);
                    }

                    
                }
            }
            else //First player
            {
                // Random.Range with int arguments excludes the upper bound, so the index is always
                // valid for the level list.
                levelIndex = UnityEngine.Random.Range(0, levels.Count);
                loadedLevel = Instantiate(levels[levelIndex], GameScene);
                inGameUI.SetActive(true);
                AssignTowerHealthEvent?.Invoke();
                PlayerInfoEvent?.Invoke();
                // Sent after the level is instantiated, because LevelData reads a 'Tower'-tagged
                // object from the scene.
                SocketConnection.Instance.SendDataToSocket(LevelData());
                towers = TowerListInScene.Instance.GetAListOfTowersInScene();
                totalTowerCount = towers.Count;
            }
        }

        public void SocketConnection_AnotherUserEvent()
        {

            // Acts only when the socket root is a SignUp carrying the name of the user who joined.
            if (SocketConnection.Instance.root is SignUp sU) {

                secondUser = sU.another_user;
                OpponentInfoEvent?.Invoke();
                gameStartTextObj.SetActive(true);
                InGameUI.Instance.InGameUI_MoveleftAnimation();
            }
        }

        public void SocketConnection_AttackEvent()
        {
            Attack attackEvent = SocketConnection.Instance.root.jsonData.attack;
            // Ignores attacks this client sent; for others it finds both named towers in the level
            // list and uses their door positions.
            if(attackEvent.username != username)
            {
                foreach(GameObject tower in towers)
                {
                    if(tower.name == attackEvent.attacking_tower)
                    {
                        attacking_Tower = tower;
                        attacking_Tower_Script = attacking_Tower.GetComponent<Tower>();
                        attacking_Tower_Pos = (Vector3) attacking_Tower_Script.GetDoorPosition();
                    }
                    else if(tower.name == attackEvent.attacked_tower)
                    {
                        attacked_Tower = tower;
                        attacked_Tower_Script = attacked_Tower.GetComponent<Tower>();
                        attacked_Tower_Pos = (Vector3) attacked_Tower_Script.GetDoorPosition();
                    }
                }

                if(attacking_Tower != null && attacked_Tower != null)
                {
                    // The line is created at the attacking door, registered with the attacking
                    // tower, and given both towers in the same call, before its first Update can
                    // draw it.
                    enemyline = Instantiate(enemyLinePrefab, attacking_Tower_Pos , Quaternion.identity);
                    enemyLineScript = enemyline.GetComponent<EnemyLinePrefab>();
                    attacking_Tower_Script.AddToInUseLineList(enemyline);
                    enemyLineScript.SetAttackingTowerInfo(attacking_Tower, attacking_Tower_Pos, attacking_Tower_Script);
                    enemyLineScript.SetAttackedTowerInfo(attacked_Tower, attacked_Tower_Pos, attacked_Tower_Script);
                }
            }
        }

        public void SocketConnection_GameOverEvent()
        {
            // The server's confirmation also stops this client from sending its own message.
            canSendGameOverData = false;
            StartCoroutine(GameOverScreen());
        }
#endregion

        private void InvertLevelForSecondPlayer()
        {
            // Either object may be absent, so each rotation is applied only if its tag was found.
            GameObject Level = GameObject.FindGameObjectWithTag("Level");
            GameObject levelBG = GameObject.FindGameObjectWithTag("LevelBG");
            if(Level != null)
            {
                Level.transform.Rotate(0 , 0 , 180);
            }

            if(levelBG != null)
            {
                levelBG.transform.Rotate(0 , 0, 180);
            }
        }
        private void InvertPlayerTowerForSecondUser(GameObject tower)
        {
            tower.transform.Rotate(0, 0, 180);

            if(tower.CompareTag("Tower"))
            {
                // Swaps ownership tags; untagged or unclaimed towers are only rotated.
                tower.tag = "EnemyTower";
            }
            else if(tower.CompareTag("EnemyTower"))
            {
                tower.tag = "Tower";
            }
        }

        /// <summary>
        /// Builds the level_data message: the level index, the health of the first 'Tower'-tagged
        /// object found, and one field for each entry of the unclaimed-tower dictionary, keyed by
        /// its string.
        /// </summary>
        internal JSONObject LevelData()
        {
            JSONObject data = new JSONObject();
            data.AddField("event_name", "level_data");
            data.AddField("username", username);
            data.AddField("level_name", levelIndex);
            data.AddField("playerTowerHealth", GameObject.FindGameObjectWithTag("Tower").GetComponent<Tower>().GetTowerHealth());
            foreach(KeyValuePair<string, int> towerUnclaimedMap in towerHealth.GetUnclaimedTowerDictionary())
            {
                data.AddField(towerUnclaimedMap.Key, towerUnclaimedMap.Value);
            }

            return data;
        }

        internal JSONObject GameOverData()
        {
            JSONObject data = new JSONObject();
            data.AddField("event_name", "gameover");
            // The flag is sent as the string "true", not as a boolean.
            data.AddField("gameover", "true");

            return data;
        }

        public void GameStart()
        {
            // Starts the countdown that GameStartTimerDisplay runs each frame.
            timerOn = true;
        }

        private void GameStartTimerDisplay()
        {
            if (timerOn)
            {
                if (timeLeft > 0)
                {
                    timeLeft -= Time.deltaTime;
                    // Shows rounded seconds; for example, 2.6 seconds left displays 3.
                    gameStartText.text = "Game begin's in " + Mathf.RoundToInt(timeLeft).ToString();
                }
                else
                {
                    timerOn = false;
                    gameStartTextObj.SetActive(false);
                    // Ending the countdown enables input and game-over checks.
                    gameStart = true;
                }
            }
        }

        private IEnumerator GameOverScreen()
        {
            // After 1.5 seconds it sets gameOver, which stops input and tower counting, then hides
            // the level, soldiers and lines and shows the end screen.
            yield return new WaitForSeconds(1.5f);
            gameOver = true;
            loadedLevel.SetActive(false);
            SetSoldiersAndLinePrefabInactive();
            gameOverScreen.SetActive(true);
        }

        private void SetSoldiersAndLinePrefabInactive()
        {
            // Only active objects are found by tag, so objects that are already inactive stay as
            // they are.
            GameObject[] playerSoldiers = GameObject.FindGameObjectsWithTag("PlayerSoldier");
            GameObject[] enemySoldiers = GameObject.FindGameObjectsWithTag("EnemySoldier");
            GameObject[] linePrefabs = GameObject.FindGameObjectsWithTag("LinePrefab");
            GameObject[] enemyLinePrefabs = GameObject.FindGameObjectsWithTag("EnemyLinePrefab");

            foreach(GameObject x in playerSoldiers)
            {
                x.SetActive(false);
            }

            foreach(GameObject x in enemySoldiers)
            {
                x.SetActive(false);
            }
            foreach(GameObject x in linePrefabs)
            {
                x.SetActive(false);
            }

            foreach(GameObject x in enemyLinePrefabs)
            {
                x.SetActive(false);
            }
        }

        #endregion

        private void OnDestroy()
        {
            // Removes all four handlers added in Start so the static socket events no longer point
            // at this destroyed instance.
            SocketConnection.SignUpEvent -= SocketConnection_SignUpEvent;
            SocketConnection.AnotherUser -= SocketConnection_AnotherUserEvent;
            SocketConnection.AttackEvent -= SocketConnection_AttackEvent;
            SocketConnection.GameOverEvent -= SocketConnection_GameOverEvent;
        }
    }
}
