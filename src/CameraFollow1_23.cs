/*
 * Keeps the first background track playing and adjusts CameraScript's left bound and floor from
 * where the player and the finish object are. Start makes sure the Bgm source holds bgm1 and swaps
 * the clip only when it differs, so a track that is already playing is not restarted. Update
 * latches a flag once the finish has moved left of 37.5, then uses that flag and Pub.g_gravityDown
 * to choose the floor while the player is at or below y=0.
 */
using UnityEngine;

public class CameraFollow1_23 : MonoBehaviour
{
    public GameObject player;
    private bool flag;

    public GameObject finish;
    private bool finishFlag;
    private AudioClip originalBGM;


    // Start is called before the first frame update
    void Start()
    {
        if (!player) {
            player = GameObject.Find("Player");
        }

        originalBGM = (AudioClip)Resources.Load("Audio/Bgm/bgm1");

        AudioSource bgm = GameObject.Find("Bgm").GetComponent<AudioSource>();
        if (bgm.clip != originalBGM) {
            bgm.Stop();
            bgm.clip = originalBGM;
            bgm.Play();
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if (this.GetComponent<CameraScript>() == null) {
            return;
        }

        if (finish.transform.position.x < 37.5f) {
            finishFlag = true;
        }

        // Once the player is past x=42, the left bound moves to 41.1, and nothing in this script
        // lowers it again.
        if ( player.transform.position.x > 42f) {
            this.GetComponent<CameraScript>().m_MinWidth = 41.1f;
        }
                   
        
        // Below y=0 but outside both x bands, the floor keeps last frame's value. Example: at
        // x=25, y=-1, with gravity not down, the floor becomes 0.
        if (player.transform.position.y <= 0f) {

            if (player.transform.position.x < 30f && player.transform.position.x > 22f) {

                if (!Pub.g_gravityDown) {
                    this.GetComponent<CameraScript>().m_LimitYMinHeight = 0f;
                } else {
                    this.GetComponent<CameraScript>().m_LimitYMinHeight = 4f;
                }
                
            }

            if (player.transform.position.x < 38f && player.transform.position.x > 34f) {
                if (finishFlag)
                {
                    this.GetComponent<CameraScript>().m_LimitYMinHeight = 0f;
                }
                else
                {
                    this.GetComponent<CameraScript>().m_LimitYMinHeight = 4f;
                }

            }

        }else {
            this.GetComponent<CameraScript>().m_LimitYMinHeight = 4f;
        }
    }
}
