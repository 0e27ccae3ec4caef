/*
 * Lets one device host a two-player match and another join it, then keeps both boards in step
 * through RPCs. Once the server is up, the host starts its own game and keeps the level and word
 * row it used; when the guest connects, SendStep passes these across so the guest's Mix builds the
 * same words. Finish shows a result only if no finish panel is already up, and the disconnect
 * callbacks send a player from the game panel back to the loading panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Advertisements;

[RequireComponent(typeof(NetworkView))]
public class ServerCreate : MonoBehaviour
{
    private const int NETWORK_PORT = 4585;
    /// <summary>
    /// Passed to InitializeServer as the connection limit.
    /// </summary>
    private const int MAX_CONNECTIONS = 2;
    public Text IPadress;
    public Text inteIP;
    public Text inteIP1;
    public Text inteIP2;
    public Text inteIP3;
    public GameObject panelLoad;
    public GameObject panelGame;
    public GameObject netunet;
    public GameObject BTN;
    public GameObject TEX;
    static GameObject neunet;
    private bool USE_NAT;
    private string namebox;
    void Start()
    {
        USE_NAT = false;
        neunet = netunet;
    }
    /// <summary>
    /// Level and word row of the host's current game, sent to the guest when it connects.
    /// </summary>
    int[] levelAndRow = new int[2];
    int[] points = new int[] { -230, -80, 70, 220 };
    /// <summary>
    /// With NAT off, shows the host's local address for the guest to type in; with NAT on, it shows
    /// the network GUID instead.
    /// </summary>
    public void getIP()
    {
        if (USE_NAT)
        {
            IPadress.text = "IP ADDRESS SERVER: \n" + Network.player.guid;
        }
        else
        {
            IPadress.text = "IP ADDRESS SERVER: \n" + Network.player.ipAddress + "\n \n WAIT FOR PLAYER 2 TO CONNECT";
        }
    }


    int i;
    int j;
    /// <summary>
    /// Starts hosting; OnServerInitialized then starts the host's game and captures its level and
    /// word row, which OnPlayerConnected later sends to the guest.
    /// </summary>
    public void CreateServer()
    {
        // Setup is skipped if this instance is already a server, so pressing the button again does
        // not start a second server.
        if (Network.isServer == false)
        {
            Network.InitializeSecurity();
            Network.InitializeServer(MAX_CONNECTIONS, NETWORK_PORT, USE_NAT);
           
           
        }
    }

    void OnServerInitialized()
    {
        // Level 0 means the saved level, and row -1 a random row, which Mix keeps in Ran.
        int[] e = new int[] { 0, -1 };
        Camera.main.GetComponent<MainGame>().StartGame(e);
        // These are read after StartGame so that they hold the values of the game it just began.
        levelAndRow[0] = Camera.main.GetComponent<MainGame>().lvl;
        levelAndRow[1] = Camera.main.GetComponent<MenuScript>().Ran;
    }
    void OnFailedToConnect(NetworkConnectionError error)
    {
    }
    /// <summary>
    /// On the host, a game in progress is swapped for the loading panel before the server shuts
    /// down.
    /// </summary>
    void OnPlayerDisconnected()
    {
        if (Camera.main.GetComponent<MainGame>().MainMenu.activeSelf == false)
        {
            panelLoad.SetActive(true);
            panelGame.SetActive(false);
        }
        Network.Disconnect();
    }
    void OnDisconnectedFromServer(NetworkDisconnection info)
    {
        NetworkServer.Reset();
        if (Camera.main.GetComponent<MainGame>().MainMenu.activeSelf == false)
        {
            panelLoad.SetActive(true);
            panelGame.SetActive(false);
        }
    }
    void OnPlayerConnected()
    {
        // The guest receives a concrete row, so its Mix skips the random pick and uses the host's
        // words.
        GetComponent<NetworkView>().RPC("SendStep", RPCMode.Others, levelAndRow);
        panelLoad.SetActive(false);
        panelGame.SetActive(true);
    }

    void OnConnectedToServer()
    {
        panelLoad.SetActive(false);
        panelGame.SetActive(true);
    }
    string remoteServer = "127.0.0.1";
    public void Connect_Server()
    {
            // Joins the four address fields with dots to form a dotted IPv4 address.
            remoteServer = inteIP.text + "." + inteIP1.text + "." + inteIP2.text + "." + inteIP3.text;
       Network.Connect(remoteServer, NETWORK_PORT);
    }
    [RPC]
    void SendStep(int[] levelAndRow)
    {
        // The other side's new game is shown here too, also over a finished one.
        Camera.main.GetComponent<MainGame>().FinishPanel.SetActive(false);
        panelGame.SetActive(true);
        Camera.main.GetComponent<MainGame>().StartGame(levelAndRow);
    }
    [RPC]
    void Finish(string winner, string winnerScore, string winnerTime)
    {
        // A Finish that arrives after the finish panel is shown is ignored, so the first result
        // stays on screen.
        if (Camera.main.GetComponent<MainGame>().FinishPanel.activeSelf == false)
        {
            Camera.main.GetComponent<MainGame>().Victory(winner, winnerScore, winnerTime);
        }
    }
    [RPC]
    void Starter(string pp)
    {
        Camera.main.GetComponent<MainGame>().Stet();
    }
    public void Disconecting()
    {
        Network.Disconnect();
    }
    void OnApplicationQuit()
    {
        Network.Disconnect();
    }
    /// <summary>
    /// Shows the host address, starts hosting, and hides the address inputs that only a joining
    /// player uses.
    /// </summary>
    public void ServerBtnOpen()
    {
        IPadress.gameObject.SetActive(true);
        getIP();
        CreateServer();
        inteIP.gameObject.transform.parent.gameObject.SetActive(false);
        inteIP1.gameObject.transform.parent.gameObject.SetActive(false);
        inteIP2.gameObject.transform.parent.gameObject.SetActive(false);
        inteIP3.gameObject.transform.parent.gameObject.SetActive(false);
        
    }
    public void ClientBtnOpen()
    {
        inteIP.gameObject.transform.parent.gameObject.SetActive(true);
        inteIP1.gameObject.transform.parent.gameObject.SetActive(true);
        inteIP2.gameObject.transform.parent.gameObject.SetActive(true);
        inteIP3.gameObject.transform.parent.gameObject.SetActive(true);
        IPadress.text = "PLEASE ENTER \n IP ADDRESS SERVER:";
        
    }

}
