/*
 * Runs a box that sets a Steam achievement when the player hits it. Awake subscribes
 * OnUserStatsReceived to StatRecieve events. When stats arrive with an OK result, that handler
 * reads whether the achievement is already unlocked, sets isWorking and lets UpdateBoxState choose
 * which of the init, unactivated and activated objects is shown. Collisions are ignored before
 * that, and again once the box is activated. A qualifying player hit pushes and locks the player
 * and then calls SetAchievement and StoreStats. The stored callback created in Start then plays a
 * sound and switches to the activated visuals, while SetContent or UseText fill in the title,
 * description, image and name label.
 */
using UnityEngine;

public class AchievementBox : MonoBehaviour
{
    /// <summary>
    /// Magnitude of the downward force given to the player's Rigidbody2D on a hit; 300 gives
    /// AddForce((0, -300)).
    /// </summary>
    public int power = 300;
    private bool isDoingBounceAnim = false;
    /// <summary>
    /// Its ToString() is the achievement API name passed to SetAchievement and GetAchievement, and
    /// matched against stored callbacks.
    /// </summary>
    public GameAchievement achivement;
    /// <summary>
    /// Created only when SteamManager.Initialized is true, so it can stay null, which OnDestroy
    /// checks.
    /// </summary>
    protected Steamworks.Callback<Steamworks.UserAchievementStored_t> m_UserAchievementStored_t;
    /// <summary>
    /// One-element buffer reused on every collision, so GetContacts only ever fills contacts[0].
    /// </summary>
    private ContactPoint2D[] contacts = new ContactPoint2D[1];
    public AudioClip clip;
    private AudioClip clipAchievement;
    /// <summary>
    /// Becomes true when the achievement is known to be unlocked, either from stats or from the
    /// stored callback, and from then on every collision is ignored.
    /// </summary>
    private bool actived = false;
    private TextData data = new TextData();

    public string name, desc;
    public GameObject objUnactived, objActived, objInit;
    /// <summary>
    /// Set only after a stats result of k_EResultOK; until then OnCollisionEnter2D returns at once.
    /// </summary>
    private bool isWorking;
    public GameObject text;
    public Sprite image;
    public bool useText;
    public string textPath;
    private string playerName;

   
    void OnDestroy()
    {
        // Removes the listener added in Awake and the callback made in Start so a destroyed box gets
        // no more stat or stored-achievement events.
        EventCenter.RemoveListener<Steamworks.UserStatsReceived_t>(NotificationEventType.StatRecieve, OnUserStatsReceived);
        if (m_UserAchievementStored_t != null) m_UserAchievementStored_t.Dispose();
    }

    void Awake()
    {
        EventCenter.AddListener<Steamworks.UserStatsReceived_t>(NotificationEventType.StatRecieve, OnUserStatsReceived);
    }

    /// <summary>
    /// Builds the resource name "&lt;steamId&gt;_&lt;index&gt;_img"; for example steamId "76" and
    /// index "2" load "Images/Achievement/76_2_img". The label and sprite are applied 0.1 seconds
    /// later in SetContentDelay.
    /// </summary>
    public void SetContent(string steamId,string player, string index, string title, string content,GameAchievement achievement)
    {
        achivement = achievement;

        name = title;
        desc = content;
        playerName = player;
        string imageName = steamId + "_" + index + "_img";
        image = Resources.Load<Sprite>("Images/Achievement/"+imageName);
        Invoke("SetContentDelay", 0.1f);
    }

    private void SetContentDelay()
    {
        // The label is found by the path parent.parent/Flag/Name, so the box must sit two levels
        // below an object that has that child.
        GameObject nameLabel = transform.parent.parent.Find("Flag").Find("Name").gameObject;
        nameLabel.GetComponent<TextMesh>().text = this.playerName;
        // A label wider than 2.81 world units is shrunk by ScaleDown.
        if (nameLabel.GetComponent<MeshRenderer>().bounds.size.x > 3-0.19f)
        {
            ScaleDown(nameLabel.transform);
        }
        

        text.GetComponent<AchievmentShowTextScript>().SetText(name, desc);
        objActived.GetComponent<SpriteRenderer>().sprite = image;
        // The sprite is null when Resources.Load found nothing at the path built in SetContent.
        if (objActived.GetComponent<SpriteRenderer>().sprite == null)
        {
            Debug.Log("没有图片！" + achivement);
        }
       
    }

    /// <summary>
    /// Does nothing unless useText is set. Each line of text_data must be
    /// steamID|name|title|content|index, and the last line matching both steamId and index fills
    /// data.
    /// </summary>
    public void UseText(string steamId,string index)
    {
        if (useText)
        {
            // Lines are split on CRLF only.
            string[] lines = Resources.Load<TextAsset>("Images/Achievement/" + textPath + "/text_data").text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
            foreach (var line in lines)
            {
                var fields = line.Split('|');
                if (fields[0] == steamId && fields[4] == index)
                {
                    data.steamID = fields[0];
                    data.name = fields[1];
                    data.title = fields[2];
                    data.content = fields[3];
                    data.index = fields[4];
                }
            }
            name = data.title;
            desc = data.content;
            string imageName = data.steamID + "_" + data.index + "_img";
            image = Resources.Load<Sprite>("Images/Achievement/" + textPath + "/" + imageName);
            text.GetComponent<AchievmentShowTextScript>().SetText(name, desc);
            objActived.GetComponent<SpriteRenderer>().sprite = image;

            GameObject nameLabel = transform.parent.parent.Find("Flag").Find("Name").gameObject;
            nameLabel.GetComponent<TextMesh>().text = data.name;
            // Uses a 2.79 threshold here, slightly lower than the 2.81 in SetContentDelay.
            if (nameLabel.GetComponent<MeshRenderer>().bounds.size.x >  3-0.21f)
            {
                ScaleDown(nameLabel.transform);
            }
        }


    }

    /// <summary>
    /// Each step sets local x scale to the current lossy x scale minus 0.005, for example 1 becomes
    /// 0.995, and it recurses while the rendered width is over 3. A label between the caller's
    /// threshold and 3 therefore gets exactly one step.
    /// </summary>
    private void ScaleDown(Transform t)
    {
        t.localScale = new Vector2(t.lossyScale.x -0.005f, t.lossyScale.y);
        if (t.GetComponent<MeshRenderer>().bounds.size.x >  3)
        {
            ScaleDown(t);
        }
    }

        // Use this for initialization
        void Start()
    {
        // Falls back to "Audio/bumb" when no clip was assigned in the inspector.
        if (clip == null)
        {
            clip = (AudioClip)Resources.Load("Audio/bumb");
        }

        // The stored-achievement callback is registered only when Steam is initialized, so without
        // it a hit never switches the visuals.
        if (SteamManager.Initialized)
        {
            m_UserAchievementStored_t = Steamworks.Callback<Steamworks.UserAchievementStored_t>.Create(OnAchievementStored);
        }
        clipAchievement = (AudioClip)Resources.Load("Audio/correct");

	}
	
	// Update is called once per frame
	void Update () {
		
    }

    public bool getDoingBounceAnim()
    {
        return isDoingBounceAnim;
    }

    public void setDoingBounceAnim(bool b)
    {
        isDoingBounceAnim = b;
    }
    
    private void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("怎么不好使" + actived+" "+isWorking);

        if (actived)
        {
            return;
        }

        if (!isWorking)
        {
            return;
        }

        // Only dead players are rejected here; a collider without Player passes this check.
        if (collision.collider.GetComponent<Player>() && collision.collider.GetComponent<Player>().IsDead)
        {
            return;
        }
       
        // Hits with no contact points are ignored, because contacts[0] is read below.
        if (collision.contacts.Length == 0)
        {
            return;
        }

        // The buffer is cleared before each fill, so an earlier collision's contact is never read.
        System.Array.Clear(contacts, 0, contacts.Length);
        collision.GetContacts(contacts);
        // Requires the player tag and a true result from GM.Instance.CollideInDerection for the
        // first contact with Vector2.up.
        if (collision.collider.tag == Pub.STRING_TAG_PLAYER && GM.Instance.CollideInDerection(contacts[0], Vector2.up))
        {
            GM.Instance.DoBouncyAnim(transform, Vector2.up, clip);
            // DoBouncyAnim runs on every qualifying hit. The push and the unlock, however, run
            // only while the player is unlocked, and OnCollisionExit2D clears that lock.
            if (collision.collider.GetComponent<Player>().IsLock)
            {
                return;
            }
          
            collision.collider.GetComponent<Rigidbody2D>().AddForce(Vector2.down * power);
            collision.collider.GetComponent<Player>().IsLock = true;
            GetAchievement();

        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        // Every player-tagged collider must carry Player, because the lock is cleared on it
        // directly so the next hit can trigger again.
        if (collision.collider.tag == Pub.STRING_TAG_PLAYER)
        {
            collision.collider.GetComponent<Player>().IsLock = false;
        }
    }

    /// <summary>
    /// SetAchievement marks the achievement in the local stats, and StoreStats sends them; the
    /// outcome arrives in OnAchievementStored.
    /// </summary>
    private void GetAchievement()
    {
        Debug.LogError("正在解锁成就" + achivement);
        Steamworks.SteamUserStats.SetAchievement(achivement.ToString());
        Steamworks.SteamUserStats.StoreStats();
    }

    private void OnAchievementStored(Steamworks.UserAchievementStored_t pCallback)
    {
        // In Steamworks a max progress of 0 means a full unlock rather than a progress
        // notification.
        if (pCallback.m_nMaxProgress == 0){
            Debug.Log("Achievement" + pCallback.m_rgchAchievementName + "已经解锁");
            // The callback fires for every achievement, so only the one matching this box plays the
            // sound and switches its visuals.
            if (pCallback.m_rgchAchievementName == achivement.ToString())
            {
                AudioManager.Instance.Play(clipAchievement);
                //收集成功或者失效的时候必需的操作
                objInit.SetActive(false);
                objUnactived.SetActive(false);
                objActived.SetActive(true);
                text.SetActive(true);
                // Marks the box as activated, so later collisions return early.
                actived = true;
            }
            
        }
        else
        {
            Debug.Log("解锁失败");
        }
    }

    private void OnUserStatsReceived(Steamworks.UserStatsReceived_t pCallback)
    {
        if(pCallback.m_eResult == Steamworks.EResult.k_EResultOK)
        {
            // GetAchievement writes the unlocked state straight into actived through its out
            // parameter.
            Steamworks.SteamUserStats.GetAchievement(achivement.ToString(), out actived);
            isWorking = true;
            UpdateBoxState(true);
        }
        else
        {
            Debug.Log("获取states回调失败");
            UpdateBoxState(false);
        }
    }

    /// <summary>
    /// Each branch leaves exactly one of objInit, objUnactived and objActived active; text is shown
    /// only for an unlocked achievement.
    /// </summary>
    private void UpdateBoxState(bool succeeded)
    {
        if (succeeded)
        {
            if (actived)
            {
                //收集成功或者失效的时候必需的操作
                objInit.SetActive(false);
                objUnactived.SetActive(false);
                objActived.SetActive(true);
                text.SetActive(true);
            }
            else
            {
                //收集成功未失效的时候必需的操作
                objInit.SetActive(false);
                objUnactived.SetActive(true);
                objActived.SetActive(false);
                text.SetActive(false);
            }
        }
        else
        {
            //收集失败的时候默认的操作
            objInit.SetActive(true);
            objUnactived.SetActive(false);
            objActived.SetActive(false);
            text.SetActive(false);
        }
    }
}
