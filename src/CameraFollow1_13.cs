/*
 * Lets CameraScript follow until the player passes x = 40, then turns it off once and slides the
 * camera 9.29 units right over one second.
 */
using DG.Tweening;
using UnityEngine;

public class CameraFollow1_13 : MonoBehaviour
{
    public GameObject player;

    void Start()
    {
        if (!player)
        {
            player = GameObject.Find("Player");
        }
    }

    private bool followStopped = false;

    // Update is called once per frame
    void Update()
    {

        if(GetComponent<CameraScript>() == null)
        {
            return;
        }


        if (player.transform.position.x <= 40 && !followStopped)
        {
            GetComponent<CameraScript>().enabled = true;
        }

        if(player.transform.position.x > 40 && !followStopped)
        {
            GetComponent<CameraScript>().enabled = false;
            transform.DOBlendableLocalMoveBy(new Vector3(9.29f, 0f, 0f), 1f).SetEase(Ease.OutQuart);
            // This latch blocks both checks, so following never resumes even if the player walks
            // back.
            followStopped = true;
        }
    }
}
