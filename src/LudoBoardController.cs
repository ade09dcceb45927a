/*
 * Caches the board's scene objects by name in Awake: the MC match controller, the first four Home
 * children, every MovePath child and the first four Location children. Start shrinks the board on
 * very narrow or very wide screens. The auto-turn button uses its current sprite as state and, on
 * each toggle, tells the server and sets mc.AutoTurn to match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LudoBoardController : MonoBehaviour
{    
    public static LudoBoardController Inst;
    public List<LudoHomeController> home_controller;
    public List<GameObject> Profile_controller;
    public List<GameObject> movepath_controller;
    public List<GameObject> location_controller;
    public LudoMatchController mc;
    public Image AutoBtn;
    public Animator DestinationBlast;
    public ParticleSystem destinationParticle;

    void Awake()
    {
        Inst = this;
        mc = GameObject.Find("MC").GetComponent<LudoMatchController>();
        GameObject root_home = GameObject.Find("Home");
        // Throws if Home has fewer than four children. The lists are appended to, so entries set
        // in the Inspector stay first.
        for (int i = 0; i < 4; i++)
        {
            home_controller.Add(root_home.transform.GetChild(i).GetComponent<LudoHomeController>());
        }
        GameObject root_movepath = GameObject.Find("Profile");
        GameObject root_movepath2 = GameObject.Find("MovePath");
        for (int j = 0; j < root_movepath2.transform.childCount; j++)
        {
            movepath_controller.Add(root_movepath2.transform.GetChild(j).gameObject);
        }
        GameObject root_location = GameObject.Find("Location");
        for (int k = 0; k < 4; k++)
        {
            location_controller.Add(root_location.transform.GetChild(k).gameObject);
        }
        mc.AutoTurn = false;

    }
    void Start()
    {       
        float aa = Screen.height;
        float ss = Screen.width;

        // Height over width: 1080x1920 is 1.78 and keeps full size; 1536x2048 (1.33) and 1080x2400
        // (2.22) are scaled to 0.95.
        if ((aa / ss) < 1.4f)
        {
            transform.localScale = new Vector3(0.95f, 0.95f, 1f);
        }
        else if((aa / ss) > 2.16f)
        {
            transform.localScale = new Vector3(0.95f, 0.95f, 1f);
        }
    }
    public void SetUp_HomeName(int no, int p_id)
    {
        for (int i = 0; i < home_controller.Count; i++)
        {
            // Each home's player is set to the name of its own GameObject.
            home_controller[i].player = home_controller[i].name;
        }
    }
    public void SetAutoBtn()
    {
        // Any sprite other than AutoOn counts as off, so a press then turns auto-turn on.
        if (AutoBtn.sprite.Equals(LudoGS.Inst.AutoOn))
        {
            Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.Auto_Turn_UDAR(false));
            AutoBtn.sprite = LudoGS.Inst.AutoOff;
            mc.AutoTurn = false;
        }
        else
        {
            Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.Auto_Turn_UDAR(true));
            AutoBtn.sprite = LudoGS.Inst.AutoOn;
            mc.AutoTurn = true;
        }
    }
    internal void EnableAndDisableAutoBtn(bool enable)
    {
        if (enable)
        {
            AutoBtn.gameObject.transform.GetComponent<Button>().interactable = true;
        }
        else
        {
            AutoBtn.gameObject.transform.GetComponent<Button>().interactable = false;
        }
    }
}
