using UnityEngine;
using UnityEngine.UI;
using Steamworks;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class PlayerSteamInfo : MonoBehaviour
{
    //存储SteamID，另一方面就是合理使用名称
    public ulong steamID;

    // Start is called before the first frame update
    void Start()
    {
        // Steam calls are made only when SteamManager has initialized.
        if (SteamManager.Initialized)
        {
            // The id is fixed and the field steamID is not read. The name and avatar are fetched
            // but never used.
            string name = SteamFriends.GetFriendPersonaName(new CSteamID(76561198145181854));
            var avatar = SteamFriends.GetMediumFriendAvatar(new CSteamID(76561198145181854));
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
