/*
 * Runs a boss-stage backdrop of flying notes and looping music. Start spawns 40 notes and gives
 * each back to the pool 0.05 seconds later. It then schedules Begin, which spawns a wave every
 * interval seconds, and Play, which reschedules itself after each clip.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class BossMusic : MonoBehaviour
{
    public GameObject[] profebNotes;
    public GameObject position;
    public float interval = 0.1f;
    public AudioClip[] clips;

    private List<GameObject> notes = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        for(int i = 0; i < 40; i++)
        {
            GameObject prefab = profebNotes[Random.Range(0, profebNotes.Length)];

            GameObject note = ObjectPool.Instance.CreateObject("note", prefab, position.transform.position, new Quaternion());

            Sequence seq = DG.Tweening.DOTween.Sequence();
            seq.AppendInterval(0.05f);
            seq.AppendCallback(()=> {
                ObjectPool.Instance.CollectObject(note);
            });
        }

        // Begin waits one interval before the first wave, and Play waits 0.5 seconds, after source
        // is fetched below.
        Invoke("Begin", interval);
        source = GetComponent<AudioSource>();
        Invoke("Play", 0.5f);
    }

    private AudioSource source;

    private void Play()
    {
        int randomNumber = GM.Instance.randomNotRepeat(0, clips.Length);
        AudioClip clip = clips[randomNumber];
        Debug.Log("randomNumber= "+randomNumber);
        source.clip = clip;
        source.Play();
        // Scheduling the next call by the clip's length starts the next clip as this one ends.
        Invoke("Play", clip.length);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public int number = 5;
    void Begin()
    {
        for (int i = 0; i < number; i++)
        {
            GameObject prefab = profebNotes[Random.Range(0, profebNotes.Length)];

            GameObject note = ObjectPool.Instance.CreateObject("note", prefab, position.transform.position, new Quaternion());

            // Note size follows the listener volume, e.g. volume 0.5 gives half-size notes.
            note.transform.localScale = new Vector3(1, 1, 1) * AudioListener.volume;


            // Recycled notes come back faded and with their collider off from the sequences below,
            // so both are reset.
            note.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(1, 0);
            note.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;

            DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();

            DG.Tweening.Sequence fadeSeq = DG.Tweening.DOTween.Sequence();

            float moveTime = Random.Range(2f, 5f);

            // The fade starts one second before the move ends, so both finish together; with
            // moveTime 3, it waits 2 s, fades over 1 s and is collected at 3 s.
            fadeSeq.AppendInterval(moveTime-1);
            fadeSeq.Append(note.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0, 1));
            fadeSeq.AppendCallback(()=> {
                ObjectPool.Instance.CollectObject(note);
            });

            // Drifts 11 units left and a whole-number -15 to 14 units vertically; the collider
            // turns off once the drift ends.
            seq.Append(note.transform.DOBlendableLocalMoveBy(new Vector2(-11, Random.Range(-15, 15)), moveTime));
            seq.AppendCallback(() => {
                note.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            });


        }

        Invoke("Begin", interval);
    }
}
