/*
 * Logs the NetworkTransport component on the Netcode NetworkManager singleton when this object
 * starts.
 */
using System.Diagnostics;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NetworkConnectBehaviourScript : MonoBehaviour
{
    public GameObject ipTextBox;
    private string ipText;
    public GameObject portTextBox;
    private string portText;
    public GameObject self;
    private string get1;
    void Start()
    {
        // Logs null when the singleton's GameObject has no NetworkTransport.
        UnityEngine.Debug.Log(NetworkManager.Singleton.GetComponent<NetworkTransport>());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
