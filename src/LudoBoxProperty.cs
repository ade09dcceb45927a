/*
 * Keeps track of the tokens standing on one board square and lays them out again whenever that set
 * changes. While enabled, each square subscribes to LudoMatchController's static events. Add,
 * remove and size broadcasts reach every square, which filters them by its own GameObject name or
 * the token's name and then reruns GETSizeAndSetPosition. That method first drops dead entries. It
 * then picks scale, canvas sorting order and position from the square's BoxType, the game mode and
 * the token count, and hands the several-token cases to placement helpers that spread tokens
 * around the square's position or its child anchors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LudoBoxProperty : MonoBehaviour {
    /// <summary>
    /// Chooses the layout branch: Home, Destination and HomeAdventure each get their own sizing and
    /// placement, and any other value is laid out as a plain track square.
    /// </summary>
    public BoxType box_type;
    /// <summary>
    /// Base canvas sorting order for tokens here; stacked tokens take CanvasOrder + i so later
    /// entries draw over earlier ones.
    /// </summary>
    public int CanvasOrder;
    /// <summary>
    /// Tokens currently on this square, in arrival order; that order decides stacking and which
    /// slot or grid cell each token gets.
    /// </summary>
    public List<LudoPlayer> PlayerAdd;

    /// <summary>
    /// Empties any entries serialized from the scene, so a square starts with no tokens before the
    /// events can add any.
    /// </summary>
    void Awake() {
        PlayerAdd.Clear();
    }
    /// <summary>
    /// The events are static, so handlers are attached while enabled and detached in OnDisable; a
    /// disabled square then no longer reacts to broadcasts.
    /// </summary>
    void OnEnable() {
        LudoMatchController.Add_Player += AddPlayerList;
        LudoMatchController.Remove_Player += RemovePlayerList;
        LudoMatchController.SetPlayerSize += GETSizeAndSetPosition;
        LudoMatchController.ResetBoxProperty += ResetBoxProperty;
    }
    void OnDisable() {
        LudoMatchController.Add_Player -= AddPlayerList;
        LudoMatchController.Remove_Player -= RemovePlayerList;
        LudoMatchController.SetPlayerSize -= GETSizeAndSetPosition;
        LudoMatchController.ResetBoxProperty -= ResetBoxProperty;
    }
    void ResetBoxProperty() {
        PlayerAdd.Clear();
    }
    /// <summary>
    /// Matches the token by GameObject name, not by reference, and also drops null entries it meets
    /// on the way; the relayout runs even if nothing matched.
    /// </summary>
    void RemovePlayerList(LudoPlayer p) {
        for (int i = 0; i < PlayerAdd.Count; i++) {
            if (PlayerAdd[i] == null) {
                PlayerAdd.Remove(PlayerAdd[i]);
            }
            else if (PlayerAdd[i].name.Equals(p.name)) {
                PlayerAdd.Remove(PlayerAdd[i]);
            }
        }
        GETSizeAndSetPosition();
    }
    /// <summary>
    /// Every square receives the add broadcast, but only the one whose GameObject name equals _name
    /// stores the token, and a token already listed is not added twice; every square relays out
    /// regardless.
    /// </summary>
    void AddPlayerList(string _name, LudoPlayer p) {
        if (this.name.Equals(_name) && !PlayerAdd.Contains(p)) {
            PlayerAdd.Add(p);
        }
        GETSizeAndSetPosition();
    }
    /// <summary>
    /// Announces the token to the controller under this square's name; AddPlayerList on the square
    /// with that name is what stores it.
    /// </summary>
    public void CheckKILLORNot(LudoPlayer p) {
        LudoMatchController.OnAdd_Player(name, p);
    }
    /// <summary>
    /// Walks from the end and removes entries that compare equal to null, which for Unity objects
    /// includes destroyed tokens.
    /// </summary>
    void RemoveNullPlayer() {
        for (int i = PlayerAdd.Count - 1; i >= 0; i--) {
            if (PlayerAdd[i] == null) {
                PlayerAdd.Remove(PlayerAdd[i]);
            }
        }
    }
    void GETSizeAndSetPosition() {
        // Runs first so the loops below only touch live tokens.
        RemoveNullPlayer();

        // Home squares draw every token full size on the square's centre with the base order,
        // whatever the mode or count.
        if (box_type == BoxType.Home) {
            for (int i = 0; i < PlayerAdd.Count; i++) {
                PlayerAdd[i].transform.localScale = Vector3.one;
                PlayerAdd[i].transform.position = transform.position;
                //Get Sorting order of canvas
                PlayerAdd[i].transform.GetComponent<Canvas>().sortingOrder = CanvasOrder;
            }
            return;
        }
        // Classic mode: several tokens shrink to 0.8 (0.5 on a Destination, with its scale
        // animator stopped) and are then spread out; a single token sits on the centre at 1, or at
        // 0.5 on a Destination.
        if (GS.Inst.gameMode.Equals(GS.GameMode.CLASSIC)) {
            if (PlayerAdd.Count > 1) {
                for (int i = 0; i < PlayerAdd.Count; i++) {
                    PlayerAdd[i].transform.localScale = new Vector3(0.8f, 0.8f, 1);
                    // Child 0 is reset to unit scale so only the token's own transform sets its
                    // size.
                    PlayerAdd[i].transform.GetChild(0).localScale = Vector3.one;
                    if (box_type == BoxType.Destination) {
                        PlayerAdd[i].transform.localScale = new Vector3(0.5f, 0.5f, 1);
                        PlayerAdd[i].ScaleAnimator.enabled = false;
                    }
                }
                // Destination squares use fixed child slots; other squares spread tokens in a line
                // through SetTwoPlayer, which rescales them again by count.
                if (box_type == BoxType.Destination) {
                    setTokenPositionForDestination();
                }
                else {
                    SetTwoPlayer();
                }
            }
            else {
                for (int i = 0; i < PlayerAdd.Count; i++) {
                    if (box_type != BoxType.Destination) {
                        PlayerAdd[i].transform.localScale = new Vector3(1, 1, 1);
                        PlayerAdd[i].transform.GetChild(0).localScale = Vector3.one;
                        //Get Sorting order of canvas
                        PlayerAdd[i].transform.GetComponent<Canvas>().sortingOrder = CanvasOrder;
                        PlayerAdd[i].transform.position = this.transform.position;
                    }
                    else {
                        PlayerAdd[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                        PlayerAdd[i].transform.GetChild(0).localScale = Vector3.one;
                        //Get Sorting order of canvas
                        PlayerAdd[i].transform.GetComponent<Canvas>().sortingOrder = CanvasOrder;
                        PlayerAdd[i].transform.position = this.transform.position;
                    }
                }
            }
        }
        else {
            // Other modes: with several tokens the scale depends on square type and count, e.g. 3
            // tokens on a track square get 1.25 and 5 get 1.1, and the sorting order rises with
            // list index.
            if (PlayerAdd.Count > 1) {
                for (int i = 0; i < PlayerAdd.Count; i++) {
                    if (box_type == BoxType.HomeAdventure) {
                        PlayerAdd[i].transform.localScale = new Vector3(0.8f, 0.8f, 1);
                    }
                    else if (box_type != BoxType.Destination) {
                        if (PlayerAdd.Count <= 4) {
                            PlayerAdd[i].transform.localScale = new Vector3(1.25f, 1.25f, 1.3f);
                        }
                        else {
                            PlayerAdd[i].transform.localScale = new Vector3(1.1f, 1.1f, 1.15f);
                        }
                    }
                    else {
                        PlayerAdd[i].transform.localScale = new Vector3(0.6f, 0.6f, 1);
                    }
                    //Get Sorting order of canvas
                    PlayerAdd[i].transform.GetComponent<Canvas>().sortingOrder = CanvasOrder + i;
                }
                // Destination uses fixed slots, which also overwrite the sorting order just set;
                // HomeAdventure splits tokens between its two anchors; any other square uses the
                // grid in SetPositionforAdventure.
                if (box_type == BoxType.Destination) {
                    setTokenPositionForDestination();
                }
                else if (box_type != BoxType.HomeAdventure) {
                    SetPositionforAdventure();
                }
                else {
                    SetPositionForHomeAdventure();
                }
            }
            else {
                // A lone token: track squares show it at 1.5 on the centre, Destination at 0.6,
                // and HomeAdventure at 1, on child 1 once its round is completed or on child 0
                // before that.
                for (int i = 0; i < PlayerAdd.Count; i++) {
                    if (box_type != BoxType.Destination && box_type != BoxType.HomeAdventure) {
                        PlayerAdd[i].transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                        //Get Sorting order of canvas
                        PlayerAdd[i].transform.GetComponent<Canvas>().sortingOrder = CanvasOrder;
                        PlayerAdd[i].transform.position = transform.position;
                    }
                    else if (box_type != BoxType.HomeAdventure) {
                        PlayerAdd[i].transform.localScale = new Vector3(0.6f, 0.6f, 1);
                        //Get Sorting order of canvas
                        PlayerAdd[i].transform.GetComponent<Canvas>().sortingOrder = CanvasOrder;
                        PlayerAdd[i].transform.position = transform.position;
                    }
                    else {
                        PlayerAdd[i].transform.localScale = new Vector3(1, 1, 1);
                        //Get Sorting order of canvas
                        PlayerAdd[i].transform.GetComponent<Canvas>().sortingOrder = CanvasOrder;
                        if (PlayerAdd[i].roundCompleted) {
                            PlayerAdd[i].transform.position = transform.GetChild(1).position;
                        }
                        else {
                            PlayerAdd[i].transform.position = transform.GetChild(0).position;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Puts token i on child 3 - i and copies that child's sorting order, so token 0 takes child 3,
    /// token 1 child 2 and so on; the square needs at least four children and the list at most four
    /// tokens.
    /// </summary>
    void setTokenPositionForDestination() {
        for (int i = 0; i < PlayerAdd.Count; i++) {
            PlayerAdd[i].transform.position = transform.GetChild(3- i).transform.position;
            PlayerAdd[i].GetComponent<Canvas>().sortingOrder = transform.GetChild(3 - i).GetComponent<Canvas>().sortingOrder;
        }
    }

    /// <summary>
    /// Spreads tokens evenly in one line centred on the square: along x normally, or along y when
    /// the parent is turned 90 or 270 degrees.
    /// </summary>
    void SetTwoPlayer() {
        float firstX = transform.position.x;
        float x = firstX;

        float firstY = transform.position.y;
        float y = firstY;
        float vSpace = 0.7f; //To Vertical Space From Player

        //Set Vertical Space between SubPlayers
        if (PlayerAdd.Count < 3) {
            // Spacing shrinks with count: 1 for two tokens, 0.85 for three, 0.75 for four, 0.7 for
            // five or six, 0.5 up to eleven, and 12 or more keep the default 0.7.
            vSpace = 1;
        }
        else if (PlayerAdd.Count < 4) {
            vSpace = 0.85f;
        }
        else if (PlayerAdd.Count < 5) {
            vSpace = 0.75f;
        }
        else if (PlayerAdd.Count < 7) {
            vSpace = 0.7f;
        }
        else if (PlayerAdd.Count < 12) {
            vSpace = 0.5f;
        }
        //Set start position For Multiple SubPlayer
        if (PlayerAdd.Count % 2 == 0) {
            // The start offset puts the middle of the line on the centre. Two tokens: vSpace 1,
            // start +0.5, tokens at +0.5 and -0.5. Three tokens: vSpace 0.85, (3 - 1) / 2 = 1
            // step, tokens at +0.85, 0 and -0.85.
            x = firstX + ((PlayerAdd.Count / 2) * vSpace - vSpace / 2);
            y = firstY + ((PlayerAdd.Count / 2) * vSpace - vSpace / 2);
        }
        else {
            x = firstX + ((PlayerAdd.Count - 1) / 2) * vSpace;
            y = firstY + ((PlayerAdd.Count - 1) / 2) * vSpace;
        }
        for (int i = 0; i < PlayerAdd.Count; i++) {
            //Get Sorting order of canvas
            PlayerAdd[i].transform.GetComponent<Canvas>().sortingOrder = CanvasOrder + i;
            // Scale also shrinks with count; at nine or more no branch applies and the 0.8 set by
            // the caller stays.
            if (PlayerAdd.Count < 3) {
                PlayerAdd[i].transform.localScale = new Vector3(0.7f, 0.7f, 1);
            }
            else if (PlayerAdd.Count < 4) {
                PlayerAdd[i].transform.localScale = new Vector3(0.6f, 0.6f, 1);
            }
            else if (PlayerAdd.Count < 5) {
                PlayerAdd[i].transform.localScale = new Vector3(0.5f, 0.5f, 1);
            }
            else if (PlayerAdd.Count < 9) {
                PlayerAdd[i].transform.localScale = new Vector3(0.35f, 0.35f, 1);
            }
            // The rotation test is an exact float comparison of the parent's local z angle.
            if (transform.parent.localEulerAngles.z == 90 || transform.parent.localEulerAngles.z == 270) {
                PlayerAdd[i].transform.position = new Vector3(firstX, y, transform.position.z);
            }
            else {
                PlayerAdd[i].transform.position = new Vector3(x, firstY, transform.position.z);
            }
            // Both coordinates step back for each token, though only one of them is used in a
            // given layout.
            x -= vSpace;
            y -= vSpace;
        }
    }

    /// <summary>
    /// Coroutine, so it must be started with StartCoroutine. It places one footprint image under
    /// the square (under child 0 on HomeAdventure), tints it with col and destroys it after time
    /// seconds.
    /// </summary>
    public IEnumerator FootPrintAnim(Color col, float time) {
        List<Image> Footstep = new List<Image>();
        if (box_type != BoxType.HomeAdventure)
            Footstep.Add(Instantiate(GameManager.Inst.FootPrint, transform));
        else
            Footstep.Add(Instantiate(GameManager.Inst.FootPrint, transform.GetChild(0)));
        foreach (Image img in Footstep) {
            img.color = col;
        }
        yield return new WaitForSeconds(time);
        foreach (Image img in Footstep) {
            Destroy(img.gameObject);
        }
    }

    /// <summary>
    /// Does nothing unless two or more tokens share the square. Each token owned by someone other
    /// than p's owner is shrunk to 0.35 and sets p's order to CanvasOrder - i; same-owner tokens
    /// get CanvasOrder - i, so earlier entries draw above later ones.
    /// </summary>
    public void SetLayer(LudoPlayer p) {
        if (PlayerAdd.Count > 1) {
            for (int i = 0; i < PlayerAdd.Count; i++) {
                if (p.playerHome.player != PlayerAdd[i].playerHome.player) {
                    p.GetComponent<Canvas>().sortingOrder = CanvasOrder - i;
                    PlayerAdd[i].transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
                }
                else {
                    PlayerAdd[i].GetComponent<Canvas>().sortingOrder = CanvasOrder - i;
                }
            }
        }
    }

    /// <summary>
    /// Lays tokens out two per row around two anchors: child 0 for tokens still on their round,
    /// child 1 for completed ones. Even indices go 1 left of their anchor and odd ones 1 right, and
    /// a final token of an odd count is centred.
    /// </summary>
    public void SetPositionForHomeAdventure() {
        float completedX = 0f;
        float x = 0f;
        float firstX1 = transform.GetChild(0).position.x;
        float firstY1 = transform.GetChild(0).position.y;

        float unfinishedY = 0f;
        float y = 0f;
        float firstX2 = transform.GetChild(1).position.x;
        float firstY2 = transform.GetChild(1).position.y;
        y = firstY2;
        // Unfinished tokens' rows step down by 0.5 from the y of child 0.
        unfinishedY = firstY1;
        // Three unfinished tokens around (X, Y): token 0 goes to (X-1, Y) and token 1 to (X+1, Y).
        // Token 2 starts a new row, which lowers both rows to Y-0.5 and lifts tokens 0 and 1 to
        // Y+0.5; it then sits centred at (X, Y-0.5).
        for (int i = 0; i < PlayerAdd.Count; i++) {
            if (i % 2 == 0) {
                x = firstX1 - 1;
                completedX = firstX2 - 1;
                // Both row heights drop together, so the completed row also moves down even when
                // the new row holds only unfinished tokens.
                if (i != 0) {
                    unfinishedY -= 0.5f;
                    y -= 0.5f;
                }
                // On each new row every earlier token is pushed up by half a row step, keeping the
                // block centred as rows are added.
                for (int plre = 0; plre < i; plre++) {
                    PlayerAdd[plre].transform.position = new Vector3(PlayerAdd[plre].transform.position.x, PlayerAdd[plre].transform.position.y + 0.5f, transform.GetChild(0).position.z);
                }
                if (i == PlayerAdd.Count - 1 && PlayerAdd.Count % 2 != 0) {
                    x = firstX1;
                    completedX = firstX2;
                }
            }
            else {
                completedX = firstX2 + 1;
                x = firstX1 + 1;
            }
            if (!PlayerAdd[i].roundCompleted) {
                PlayerAdd[i].transform.position = new Vector3(x, unfinishedY, transform.GetChild(0).position.z);
            }
            else {
                PlayerAdd[i].transform.position = new Vector3(completedX, y, transform.GetChild(0).position.z);
            }
        }
    }

    /// <summary>
    /// Places several tokens on a track square in the non-classic modes: up to four in a cross
    /// pattern around the centre, five or more in rows of three.
    /// </summary>
    void SetPositionforAdventure() {
        float tempY = 0f;
        float x = 0f;
        float firstX = transform.position.x;
        float firstY = transform.position.y;
        float vSpace = 0;
        tempY = firstY;
        if (PlayerAdd.Count < 5) {
            // Two tokens go to (X-2, Y) and (X+2, Y). Three go to (X-3.5, Y), (X+3.5, Y) and (X,
            // Y-3.5). Four go to those same three spots, plus token 3 at (X, Y+3.5) after tempY +=
            // 7, with its sorting order lowered by 4 so it draws behind.
            for (int i = 0; i < PlayerAdd.Count; i++) {
                if (i % 2 == 0) {
                    if (PlayerAdd.Count == 2) {
                        x = firstX - 2;
                    }
                    else if (PlayerAdd.Count == 3 || PlayerAdd.Count == 4) {
                        x = firstX - 3.5f;
                    }
                    else {
                        x = firstX - 3;
                    }
                    // Starting a new row moves the earlier tokens to vSpace, which here equals the
                    // previous row height, so they stay where they are.
                    if (i != 0) {
                        if (PlayerAdd.Count < 5) {
                            vSpace = tempY;
                            tempY -= 3.5f; //3.5f increase
                        }
                        else {
                            vSpace = tempY + 1f;
                            tempY -= 1;
                        }
                    }
                    for (int plre = 0; plre < i; plre++) {
                        PlayerAdd[plre].transform.position = new Vector3(PlayerAdd[plre].transform.position.x, vSpace, transform.position.z);
                    }
                    if (i == PlayerAdd.Count - 1 && PlayerAdd.Count % 2 != 0) {
                        x = firstX;
                    }
                    if (i == 2 && PlayerAdd.Count == 4) {
                        x = firstX;
                    }
                }
                else {
                    if ((i == 3 || i == 2) && PlayerAdd.Count == 4) {
                        if (i == 3) {
                            PlayerAdd[i].GetComponent<Canvas>().sortingOrder -= 4;
                            tempY += 7;
                        }
                        x = firstX;
                    }
                    else if (PlayerAdd.Count == 2) {
                        x = firstX + 2;
                    }
                    else if (PlayerAdd.Count == 3 || PlayerAdd.Count == 4) {
                        x = firstX + 3.5f;
                    }
                    else {
                        x = firstX + 3;
                    }
                }
                PlayerAdd[i].transform.position = new Vector3(x, tempY, transform.position.z);
            }
        }
        else {
            // val picks the row layout: more than 9 tokens start 1.2 above the centre and step
            // down 0.4 per row; 7 to 9 start 1 above and step 2; 5 or 6 start 1 above and step 4.
            int val = 0;
            if (PlayerAdd.Count > 9) {
                val = 1;
            }
            else if (PlayerAdd.Count > 6) {
                val = 2;
            }
            else {
                val = 3;
            }
            if (val == 1)
                tempY += 1.2f;
            if (val == 2)
                tempY += 1f;
            if (val == 3)
                tempY += 1f;
            // Five tokens: the first row at Y+1 uses X-3, X and X+3, and the second row at Y-3
            // puts its two tokens at X-1.5 and X+1.5. With an even count every row uses X-3, X and
            // X+3.
            for (int i = 0; i < PlayerAdd.Count; i++) {
                if (i % 3 == 0) {
                    if (PlayerAdd.Count % 2 == 0) {
                        x = firstX - 3f;
                    }
                    else {
                        if (i != 0) {
                            x = firstX - 1.5f;
                        }
                        else {
                            x = firstX - 3;
                        }
                    }
                    if (i != 0) {
                        if (val == 1) {
                            tempY -= 0.4f;
                        }
                        if (val == 2) {
                            tempY -= 2;
                        }
                        if (val == 3) {
                            tempY -= 4;
                        }
                    }
                }
                else if (i % 3 == 1) {
                    if (PlayerAdd.Count % 2 == 0) {
                        x = firstX;
                    }
                    else {
                        if (i != 1) {
                            x = firstX + 1.5f;
                        }
                        else {
                            x = firstX;
                        }
                    }
                }
                else {
                    x = firstX + 3;
                }
                PlayerAdd[i].transform.position = new Vector3(x, tempY, transform.position.z);
            }
        }
    }
}
