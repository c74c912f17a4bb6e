/*
 * Keeps one Photon connection alive across scenes and runs matchmaking for the menus. Init, or a
 * resume from background outside the Game scene, drops any live connection and reconnects once
 * Photon reports Disconnected, after copying the local user's profile onto the Photon player.
 * Match calls hand off to NetworkManager and set static flags for the match kind, which other code
 * reads through IsTournamentMatch. StartTournamentMatch pauses Photon's message queue before
 * loading the Game scene, and OnLevelWasLoaded resumes it.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using System;

/*

PhotonManager: Clase que maneja la conexion de MELTANIA FLIP a Photon + manejo de buscar match, crear match, etc.

*/

public class PhotonManager : MonoBehaviour
{
    
    /// <summary>
    /// Every Awake overwrites this with no guard, so the last instance to wake becomes the
    /// reference.
    /// </summary>
    public static PhotonManager instance = null;
    
    public static bool isFriendsLoaded = false;
    public static bool isPrivateMatch = false;
    public static bool isTournamentMatch = false;
    public bool isInitialized = false;

    
    public enum Events
    {
        LoadFriends = 0,
        Connected,
        ConnectedAndReady,
        ConnectionError,
        RoomCreated,
        PlayerConnected,
        JoinedRoom,
        FailedJoinRoom
    }
    
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        instance = this;
    }
    
    public void AddObserver(Events action, Action callback)
    {
        NetworkManager.instance.AddObserver(action, callback);
    }
    
    void OnApplicationPause(bool pause)
    {
        Debug.Log("App paused");
        if (NetworkManager.instance != null)
        {
            if (pause)
            {
            }
            else
            {
                //Reconectar al estar en background
                Debug.Log("Back from background");
                // Resuming inside the Game scene does not reconnect. Elsewhere the connection is
                // rebuilt under a 3 second spinner.
                if (!SceneManager.GetActiveScene().name.Equals("Game"))
                {
                    isInitialized = false;
                    Init();
                    UIOverlayManager.CreateTimedSpinner(3.0f);
                }
            }
        }
    }
    
    string GenerateAppID()
    {
        Services services = Services.instance;
        // The result becomes PhotonNetwork.gameVersion, so clients whose strings differ are kept
        // apart by Photon matchmaking.
        return services.gameVersion.ToString() + "-1.04";
    }

    public void Init()
    {
        // When the user id is 0 this returns before setting isInitialized, so a later call can
        // still connect.
        if (isInitialized || User.instance.id == 0)
        {
            return;
        }
        if (PhotonNetwork.connected)
            PhotonNetwork.Disconnect();
        isInitialized = true;

        StartCoroutine(ConnectWhenDisconnected());
    }

    /// <summary>
    /// Connect does nothing unless the state is Disconnected, so this waits frame by frame for the
    /// Disconnect issued in Init to finish.
    /// </summary>
    System.Collections.IEnumerator ConnectWhenDisconnected()
    {
        // Disconnect finishes on a later frame.
        while (PhotonNetwork.connectionState == ConnectionState.Disconnecting)
            yield return null;
        Connect();
    }
    
    void SetupConfiguration()
    {
        //Setear variables del jugador al conectarnos
        Hashtable customProperties = new Hashtable{
            { "league", User.instance.league },
            { "fbId", User.instance.idFB },
            { "name", User.instance.name },
            { "userId", User.instance.id.ToString() },
            { "pais", User.instance.pais },
            { "team", User.instance.GetFranchiseID() }
        };
    
        PhotonNetwork.player.customProperties = customProperties;
        
        PhotonNetwork.gameVersion = GenerateAppID();
        // The Photon userId is the Facebook id when there is one, else the numeric id as text.
        // playerName copies it.
        if (User.instance.HasFacebook())
        {
            PhotonNetwork.player.userId = User.instance.idFB;
        }
        else
        {
            PhotonNetwork.player.userId = User.instance.id.ToString();
        }
        PhotonNetwork.playerName = PhotonNetwork.player.userId;
        PhotonNetwork.autoJoinLobby = true;
    }
    
    public void LeaveRoom()
    {
        NetworkManager.instance.LeaveRoom();
    }
    
    public void FindFriendsData(string[] ids)
    {
        if (ids.Length == 0)
        {
            return;
        }
        // When not ready, this only starts a connection. The lookup is not queued, so callers must
        // ask again later.
        if (!IsConnectedAndReady())
        {
            Connect();
            return;
        }
        bool requested = NetworkManager.instance.GetFriendsFacebook(ids);
        // This latches: once one request succeeds, the flag stays true even if later ones fail.
        if (!isFriendsLoaded)
        {
            isFriendsLoaded = requested;
        }
    }
    
    public bool CreatePrivateMatch(string friendID)
    {
        if (!IsConnectedAndReady())
        {
            return false;
        }
        isPrivateMatch = true;
        isTournamentMatch = false;
        // The room name is own Facebook id, a dash, then friendID. Example: A inviting B creates
        // "A-B". B calls JoinPrivateMatch("A"), which builds friendID + "-" + own id, also "A-B".
        return NetworkManager.instance.CreatePrivateRoom(User.instance.idFB + "-" + friendID);
    }
    
    public bool JoinPrivateMatch(string friendID)
    {
        NetworkManager nw = NetworkManager.instance;

        nw.createdRoom = false;
        isPrivateMatch = true;
        isTournamentMatch = false;
        // There is no readiness check here. On failure the pending JoinedRoom observer is removed
        // so it cannot fire later.
        bool joined = nw.JoinPrivateRoom(friendID + "-" + User.instance.idFB);
        if (!joined)
        {
            NetworkManager.instance.CancelObserver(Events.JoinedRoom);
        }
        return joined;
    }
    
    public bool CancelPrivateMatch()
    {
        NetworkManager nw = NetworkManager.instance;
        
        Debug.Log("Canceling private match");
        isPrivateMatch = false;
        nw.LeaveRoom();
        nw.CancelObserver(Events.PlayerConnected);
        return true;
    }
    
    public static bool IsTournamentMatch()
    {
        return isTournamentMatch;
    }
    
    public void StartTournamentMatch()
    {
        NetworkManager.instance.LeaveRoom();
        isTournamentMatch = true;
        isPrivateMatch = false;
        // Incoming messages are held until the Game scene has loaded. OnLevelWasLoaded restarts
        // the queue.
        PhotonNetwork.isMessageQueueRunning = false; //Pausamos el down ahora
        SceneManager.LoadScene("Game");
    }
    
    public void CancelTournamentMatch()
    {
        isTournamentMatch = false;
        NetworkManager.instance.LeaveRoom();
    }
    
    public bool IsConnectedAndReady()
    {
        NetworkManager networkMgr = NetworkManager.instance;
        // This also requires the master server, so a client inside a room counts as not ready.
        return networkMgr.IsConnectedAndReady() && networkMgr.IsOnMasterServer();
    }
    
    public bool IsConnected()
    {
        return NetworkManager.instance.IsConnected();
    }
    
    public void Connect()
    {
        if (PhotonNetwork.connectionState != ConnectionState.Disconnected)
        {
            return;
        }
        
        SetupConfiguration();
        PhotonNetwork.ConnectToRegion(CloudRegionCode.us, PhotonNetwork.gameVersion);
    }
    
    public void ExitAppOnError()
    {
        Application.Quit();
    }
    
    public void OnDestroy()
    {
        if (NetworkManager.instance == null || !PhotonNetwork.connected)
        {
            return;
        }
        PhotonNetwork.Disconnect();
    }
    
    void OnLevelWasLoaded()
    {
        // This runs after every scene load, not only the Game scene, and resumes any paused queue.
        PhotonNetwork.isMessageQueueRunning = true;
    }
}
