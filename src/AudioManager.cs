/*
 * Plays clips on temporary GameObjects, each with its own AudioSource, through a static instance
 * set in Awake. A counter limits how many clips are counted as playing. Each Play or Play3D call
 * raises the counter and schedules Number to lower it after the clip's length. Calls made while
 * the counter is at maxNumber are dropped without notice. Play3D parents the source to a given
 * object and makes it fully spatial.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{

    private int maxNumber = 7;//最大同时播放数量
    private int curNumber;

    private static AudioManager instance;
    void Awake()
    {
        // The last Awake wins: a later AudioManager replaces the stored instance.
        instance = this;
    }

    public static AudioManager Instance
    {
        get { return instance; }
    }
    public void Play(AudioClip ac, float vol = 1, bool loop = false)
    {
        if (curNumber >= maxNumber)
        {
            return;
        }
        if (ac == null)
        {
            return;
        }
        GameObject go = new GameObject("Audio: " + ac.name);
        AudioSource audioSource = go.AddComponent<AudioSource>();
        audioSource.clip = ac;
        audioSource.volume = vol;
        audioSource.loop = loop;
        audioSource.Play();
        if (!loop)
        {
            Destroy(go, ac.length);//播放结束 毁灭自己
        }
        // The count drops after one clip length even for looping clips, whose objects are not
        // destroyed here.
        Invoke("Number", ac.length);
        curNumber++;
    }

    /// <summary>
    /// 实现计数-1
    /// </summary>
    void Number()
    {
        curNumber--;
    }

    /// <summary>
    /// 播放3D音频效果
    /// </summary>
    /// <param name="ac">音频文件</param>
    /// <param name="obj">挂载物体</param>
    /// <param name="vol">音量</param>
    /// <param name="loop">循环</param>
    public void Play3D(AudioClip ac, GameObject obj, float vol = 1, bool loop = false)
    {
        if (curNumber >= maxNumber)
        {
            return;
        }
        if (ac == null)
        {
            return;
        }
        GameObject go = new GameObject("Audio: " + ac.name);
        go.transform.parent = obj.transform;
        go.transform.localPosition = Vector3.zero;
        AudioSource audioSource = go.AddComponent<AudioSource>();
        audioSource.clip = ac;
        audioSource.volume = vol;
        audioSource.spatialBlend = 1f;
        audioSource.maxDistance = 1f;
        audioSource.loop = loop;
        audioSource.Play();
        if (!loop)
        {
            Destroy(go, ac.length);//播放结束 毁灭自己
        }
        Invoke("Number", ac.length);
        curNumber++;
    }
}
