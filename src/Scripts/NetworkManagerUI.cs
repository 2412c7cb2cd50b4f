/*
 * Runs the main menu and the choice of network role. Awake wires the buttons. Multiplayer reveals
 * the role and help buttons and starts the animated background. Server, Host and Client each start
 * the matching NetworkManager mode, hide the menu and record the role through ConnectedAll. Host
 * and Client also show the speed slider and turn off the menu camera. Disconnect shuts down and
 * restores the menu, and Quit shuts down and exits. MenuBehaviourScript reads the isConnected
 * flags to route Escape, and while none is set, Escape here returns to the first menu screen.
 */
using Unity.Collections;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.UI;


public class NetworkManagerUI : NetworkBehaviour
{
    [SerializeField] private Button quitButton;
    [SerializeField] public GameObject quitB;
    [SerializeField] private Button disconnectButton;
    [SerializeField] public GameObject dissconnectB;
    [SerializeField] private Button serverButton;
    [SerializeField] private GameObject serverB;
    [SerializeField] private Button multiplayerButton;
    [SerializeField] private GameObject multiplayerB;

    [SerializeField] private Button hostButton;
    [SerializeField] private GameObject hostB;
    [SerializeField] private Button clientButton;
    [SerializeField] private GameObject clientB;
    [SerializeField] private Button helpButton1;
    [SerializeField] private GameObject helpB1;
    [SerializeField] public GameObject playerSpeedSlider;
    [SerializeField] private GameObject menuCamera;
    [SerializeField] private MenuBehaviourScript menuBehaviourScript;
    [SerializeField] private BackgroundVisual backgroundVisualScript;
    [SerializeField] private GameObject backgroundVisual;
    /// <summary>
    /// ConnectedAll sets all three flags together; every call here sets at most one to true.
    /// </summary>
    [HideInInspector] public bool isConnectedServer= false;
    [HideInInspector] public bool isConnectedClient= false;
    [HideInInspector] public bool isConnectedHost=false;

    [SerializeField] private GameObject Tip1;
    bool tip1Bool;
    public void PlayerSpeedSlider(bool Activity)
    {
        playerSpeedSlider.SetActive(Activity);
    }
    public void ConnectedAll(bool Client, bool Host, bool Server)
    {
        isConnectedClient= Client;
        isConnectedHost = Host;
        isConnectedServer = Server;
    }
    /// <summary>
    /// Clearing playAnim ends BackgroundVisual's frame loop after its current cycle.
    /// </summary>
    public void HudMMenu(bool activity)
    {
        backgroundVisual.SetActive(activity);
        backgroundVisualScript.playAnim = activity;
    }
    void Start()
    {
        serverB.SetActive(false);
        hostB.SetActive(false);
        clientB.SetActive(false);
        dissconnectB.SetActive(false);
        PlayerSpeedSlider(false);
        menuCamera.SetActive(true);
        ConnectedAll(false, false, false);
        HudMMenu(false);
        quitB.SetActive(true);
    }

    void Update()
    {
        // Returns to the first screen (Multiplayer and Quit) and hides the role and help buttons;
        // this only happens while no role is active.
        if (Input.GetKeyDown(KeyCode.Escape) && isConnectedClient == false && isConnectedHost == false && isConnectedServer == false)
        {
            serverB.SetActive(false);
            hostB.SetActive(false);
            quitB.SetActive(true);
            clientB.SetActive(false);
            multiplayerB.SetActive(true);
            HudMMenu(false);
            helpB1.SetActive(false);
        }
    }
    /// <summary>
    /// Listeners are added in Awake, before Start sets the initial visibility.
    /// </summary>
    private void Awake()
    {
        serverButton.onClick.AddListener(() =>
        {
            // A dedicated server has no local player, so the menu camera stays on and no speed
            // slider appears.
            NetworkManager.Singleton.StartServer();
            serverB.SetActive(false);
            hostB.SetActive(false);
            clientB.SetActive(false);
            ConnectedAll(false, false, true);
            HudMMenu(false);
            helpB1.SetActive(false);
            quitB.SetActive(false);
        });

        hostButton.onClick.AddListener(() =>
        {
            NetworkManager.Singleton.StartHost();
            serverB.SetActive(false);
            hostB.SetActive(false);
            clientB.SetActive(false);
            PlayerSpeedSlider(true);
            menuCamera.SetActive(false);
            ConnectedAll(false, true , false);
            HudMMenu(false);
            helpB1.SetActive(false);
            quitB.SetActive(false);
        });

        clientButton.onClick.AddListener(() =>
        {
            NetworkManager.Singleton.StartClient();
            serverB.SetActive(false);
            hostB.SetActive(false);
            clientB.SetActive(false);
            PlayerSpeedSlider(true);
            menuCamera.SetActive(false);
            ConnectedAll(true, false, false);
            HudMMenu(false);
            helpB1.SetActive(false);
            quitB.SetActive(false);
        });

        // Restores the layout Start sets up, with the Multiplayer button shown.
        disconnectButton.onClick.AddListener(() =>
        {
            NetworkManager.Singleton.Shutdown();
            serverB.SetActive(false);
            hostB.SetActive(false);
            clientB.SetActive(false);
            dissconnectB.SetActive(false);
            PlayerSpeedSlider(false);
            menuCamera.SetActive(true);
            ConnectedAll(false, false, false);
            HudMMenu(false);
            helpB1.SetActive(false);
            quitB.SetActive(true);
            multiplayerB.SetActive(true);

        });
        quitButton.onClick.AddListener(() =>
        {
            NetworkManager.Singleton.Shutdown();
            Application.Quit();
        
        });
        multiplayerButton.onClick.AddListener(() =>
        {
            serverB.SetActive(true);
            hostB.SetActive(true);
            quitB.SetActive(false);
            clientB.SetActive(true);
            multiplayerB.SetActive(false);
            HudMMenu(true);
            helpB1.SetActive(true);
            
        });
        // tip1Bool mirrors Tip1's visibility from false, so the first click shows the tip and the
        // next hides it.
        helpButton1.onClick.AddListener(() =>
        {
            if (tip1Bool == false)
            {
                Tip1.SetActive(true);
                tip1Bool = true;
            }
            else if (tip1Bool == true)
            {
                Tip1.SetActive(false);
                tip1Bool = false;
            }
        });
    }
}
