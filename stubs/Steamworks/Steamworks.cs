// Stand-in for Steamworks.NET and its SteamManager: a Steam client kept in memory, not running unless a test turns it on.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    /// <summary>
    /// Only two result codes are defined here, while Steamworks.NET's EResult has many more.
    /// </summary>
    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultFail = 2,
    }

    public struct AccountID_t
    {
        internal uint m_AccountID;

        internal AccountID_t(uint value)
        {
            m_AccountID = value;
        }

        public override string ToString()
        {
            return m_AccountID.ToString();
        }
    }

    public struct CSteamID
    {
        public ulong m_SteamID;

        public CSteamID(ulong ulSteamID)
        {
            m_SteamID = ulSteamID;
        }

        // The account ID is the low 32 bits of a 64-bit Steam ID.
        public AccountID_t GetAccountID()
        {
            return new AccountID_t((uint)(m_SteamID & 0xFFFFFFFFul));
        }

        public override string ToString()
        {
            return m_SteamID.ToString();
        }
    }

    public struct UserStatsReceived_t
    {
        public EResult m_eResult;
    }

    /// <summary>
    /// Steamworks.NET's struct also carries the game ID, a group flag and the current progress.
    /// Only the name and the maximum progress are kept here.
    /// </summary>
    public struct UserAchievementStored_t
    {
        public string m_rgchAchievementName { get; internal set; }
        public uint m_nMaxProgress;
    }

    internal interface ICallbackTarget
    {
        void Deliver(object data);
    }

    public class Callback<T> : ICallbackTarget, IDisposable
    {
        public delegate void DispatchDelegate(T param);

        private readonly DispatchDelegate m_Func;

        private Callback(DispatchDelegate func)
        {
            m_Func = func;
        }

        public static Callback<T> Create(DispatchDelegate func)
        {
            Callback<T> callback = new Callback<T>(func);
            SteamStandIn.Callbacks.Add(callback);
            return callback;
        }

        public void Dispose()
        {
            SteamStandIn.Callbacks.Remove(this);
        }

        void ICallbackTarget.Deliver(object data)
        {
            if (data is T && m_Func != null)
            {
                m_Func((T)data);
            }
        }
    }

    /// <summary>The state of the Steam stand-in. Only tests set Running (through the host API).</summary>
    internal static class SteamStandIn
    {
        internal static bool Running;
        internal static string Language;
        internal static ulong SteamId;
        internal static ulong AppOwnerId;
        internal static string PersonaName;
        internal static Dictionary<string, int> Stats = new Dictionary<string, int>();
        internal static Dictionary<string, bool> Achievements = new Dictionary<string, bool>();
        internal static Dictionary<ulong, string> FriendNames = new Dictionary<ulong, string>();
        /// <summary>Log of SetAchievement/SetStat/StoreStats calls, e.g. "SetAchievement(a1)", "SetStat(s,1)", "StoreStats()".</summary>
        internal static List<string> StoredCalls = new List<string>();

        internal static readonly List<ICallbackTarget> Callbacks = new List<ICallbackTarget>();
        internal static readonly List<string> AchievementsToStore = new List<string>();
        private static readonly List<object> Queue = new List<object>();

        static SteamStandIn()
        {
            Reset();
        }

        internal static void Reset()
        {
            Running = false;
            Language = "english";
            SteamId = 0;
            AppOwnerId = 0;
            PersonaName = "";
            Stats.Clear();
            Achievements.Clear();
            FriendNames.Clear();
            StoredCalls.Clear();
            Callbacks.Clear();
            AchievementsToStore.Clear();
            Queue.Clear();
        }

        /// <summary>Queues a callback result; it is delivered at the next RunCallbacks.</summary>
        internal static void Dispatch<T>(T data)
        {
            Queue.Add(data);
        }

        /// <summary>Called once per frame: delivers the queued results, in order, to every Callback of their type.</summary>
        internal static void RunCallbacks()
        {
            if (Queue.Count == 0)
            {
                return;
            }
            object[] results = Queue.ToArray();
            Queue.Clear();
            foreach (object data in results)
            {
                foreach (ICallbackTarget callback in Callbacks.ToArray())
                {
                    callback.Deliver(data);
                }
            }
        }

        internal static void CheckRunning()
        {
            if (!Running)
            {
                throw new InvalidOperationException("Steamworks is not initialized.");
            }
        }
    }

    public static class SteamApps
    {
        public static CSteamID GetAppOwner()
        {
            SteamStandIn.CheckRunning();
            return new CSteamID(SteamStandIn.AppOwnerId);
        }

        public static string GetCurrentGameLanguage()
        {
            SteamStandIn.CheckRunning();
            return SteamStandIn.Language;
        }
    }

    public static class SteamFriends
    {
        public static string GetPersonaName()
        {
            SteamStandIn.CheckRunning();
            return SteamStandIn.PersonaName;
        }

        public static string GetFriendPersonaName(CSteamID steamIDFriend)
        {
            SteamStandIn.CheckRunning();
            string name;
            return SteamStandIn.FriendNames.TryGetValue(steamIDFriend.m_SteamID, out name) ? name : "";
        }

        // No avatars are kept: 0 is Steam's "no avatar" handle.
        public static int GetMediumFriendAvatar(CSteamID steamIDFriend)
        {
            SteamStandIn.CheckRunning();
            return 0;
        }
    }

    public static class SteamUser
    {
        public static CSteamID GetSteamID()
        {
            SteamStandIn.CheckRunning();
            return new CSteamID(SteamStandIn.SteamId);
        }
    }

    public static class SteamUserStats
    {
        public static bool RequestCurrentStats()
        {
            SteamStandIn.CheckRunning();
            // The stats result is queued at once as a success and arrives on the next
            // RunCallbacks, while Steam answers later and can report a failure.
            SteamStandIn.Dispatch(new UserStatsReceived_t { m_eResult = EResult.k_EResultOK });
            return true;
        }

        public static bool GetStat(string pchName, out int pData)
        {
            SteamStandIn.CheckRunning();
            return SteamStandIn.Stats.TryGetValue(pchName, out pData);
        }

        /// <summary>
        /// Any name is accepted and stored here, while Steam returns false for a stat the app does
        /// not define.
        /// </summary>
        public static bool SetStat(string pchName, int nData)
        {
            SteamStandIn.CheckRunning();
            SteamStandIn.Stats[pchName] = nData;
            SteamStandIn.StoredCalls.Add("SetStat(" + pchName + "," + nData + ")");
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            SteamStandIn.CheckRunning();
            return SteamStandIn.Achievements.TryGetValue(pchName, out pbAchieved);
        }

        public static bool SetAchievement(string pchName)
        {
            SteamStandIn.CheckRunning();
            SteamStandIn.Achievements[pchName] = true;
            if (!SteamStandIn.AchievementsToStore.Contains(pchName))
            {
                SteamStandIn.AchievementsToStore.Add(pchName);
            }
            SteamStandIn.StoredCalls.Add("SetAchievement(" + pchName + ")");
            return true;
        }

        /// <summary>
        /// Only UserAchievementStored_t results are queued, one for each achievement set since the
        /// last store. Steam also sends UserStatsStored_t, which this stub never does.
        /// </summary>
        public static bool StoreStats()
        {
            SteamStandIn.CheckRunning();
            SteamStandIn.StoredCalls.Add("StoreStats()");
            foreach (string name in SteamStandIn.AchievementsToStore)
            {
                SteamStandIn.Dispatch(new UserAchievementStored_t { m_rgchAchievementName = name, m_nMaxProgress = 0 });
            }
            SteamStandIn.AchievementsToStore.Clear();
            return true;
        }
    }
}

/// <summary>Stand-in for Steamworks.NET's SteamManager: Initialized follows the Steam stand-in's running flag.</summary>
public class SteamManager : UnityEngine.MonoBehaviour
{
    public static bool Initialized
    {
        get { return Steamworks.SteamStandIn.Running; }
    }
}
