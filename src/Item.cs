/*
 * A pickup that plays its spawn sound on Start. When the player touches it, it applies the effect
 * chosen by type, plays the pickup sound and removes itself. Trig is one chain of type checks.
 * Most branches locate scene objects by name with GameObject.Find and then change their components
 * or start DOTween animations. The weapon types reconfigure the player's PlayerAutoAttack, and
 * Special updates GM data and shows a short-lived counter on the Canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random=UnityEngine.Random;

public class Item : MonoBehaviour
{
    /// <summary>
    /// Selects which branch of Trig runs. A type with no branch only plays the sounds and destroys
    /// the item.
    /// </summary>
    public ItemType type;
    /// <summary>
    /// Clip names under Resources/Audio, loaded in Start. volOut and volGet are the volumes used to
    /// play each one.
    /// </summary>
    public string audioOut;
    public string audioGet;

    public float volOut = 1;
    public float volGet = 1;

    private AudioClip clipOut;
    private AudioClip clipGet;

    void Start()
    {
        if (audioOut != null)
        {
            clipOut = (AudioClip)Resources.Load("Audio/" + audioOut);
        }
        if (audioGet != null)
        {
            clipGet = (AudioClip)Resources.Load("Audio/" + audioGet);
        }

        // The spawn sound plays as soon as the item starts, before any pickup.
        AudioManager.Instance.Play(clipOut, volOut);
    }

    void Update()
    {

    }

    public void Trig()
    {
        if (type == ItemType.CoverKeyCollider)
        {
            GameObject enemy_foot = GameObject.Find("EnemyFoot");
            if (enemy_foot)
            {
                // The foot is placed at world (13, 6, 0) and then moved by a local offset of 14.5
                // on x over one second with a bouncing ease. The sun's speech is queued half a
                // second after the pickup.
                enemy_foot.transform.position = new Vector3(13, 6, 0);
                enemy_foot.transform.DOBlendableLocalMoveBy(new Vector3(14.5f, 0, 0), 1f).SetEase(Ease.OutBounce);
            }

            GameObject sun = GameObject.Find("Sun");
            Sequence s = DOTween.Sequence();
            s.AppendInterval(0.5f);
            s.AppendCallback(() =>
            {
                GM.Instance.Speak(sun, BubbleKey.BubbleScareMe, 200, 50, true, 10f, 50, 50);
            });
        }
        else if(type == ItemType.Gravity)
        {
            // Runs the Global object's ReserveScript, then resets each step wall that is found to
            // isStepped false and isJump true.
            GameObject.Find("Global").GetComponent<ReserveScript>().Action();

            GameObject wall_3d_step1 = GameObject.Find("Wall3dStep1");
            GameObject wall_3d_step2 = GameObject.Find("Wall3dStep2");
            if (wall_3d_step1)
            {
                wall_3d_step1.GetComponent<Wall>().isStepped = false;
                wall_3d_step1.GetComponent<Wall>().isJump = true;
            }
            
            if (wall_3d_step2)
            {
                wall_3d_step2.GetComponent<Wall>().isStepped = false;
                wall_3d_step2.GetComponent<Wall>().isJump = true;
            }
        }
        else if(type == ItemType.Off)
        {
            GameObject belt = GameObject.Find("ConveyBeltOff");

            if(belt)
            {
                Transform child = belt.transform.Find("LocConveyBelt");


                // The belt and its LocConveyBelt child are both set to a speed of 3.7.
                belt.GetComponent<ConveyBeltProp>().speed = 3.7f;
                child.GetComponent<ConveyBeltMove>().speed = 3.7f;
            }
        }
        else if(type == ItemType.Pistal)
        {
            // The weapon branches differ only in bullet prefab and numbers. Pistal uses interval
            // 0.9 and speed 10, SubMachineGun 0.5 and 10, MachineGun 0.15 and 10, and
            // RocketLaucher 0.5 and 3 with recoil (9000, 0). Each is applied, and the component
            // enabled, only if the player has a PlayerAutoAttack.
            GameObject player = GameObject.Find("Player");
            if (player.GetComponent<PlayerAutoAttack>())
            {
                player.GetComponent<PlayerAutoAttack>().enabled = true;
                player.GetComponent<PlayerAutoAttack>().profebBullet = (GameObject)Resources.Load("Prefabs/PistalBullet");
                player.GetComponent<PlayerAutoAttack>().recoil = Vector2.zero;
                player.GetComponent<PlayerAutoAttack>().attackInterval = 0.9f;
                player.GetComponent<PlayerAutoAttack>().attackSpeed = 10;
            }
        }
        else if(type == ItemType.Bomb)
        {
            GameObject player = GameObject.Find("Player");
            player.GetComponent<Player>().Dead();
        }
        else if(type == ItemType.Spike)
        {
            GameObject spike = GameObject.Find("PlantSpikeDown");
            spike.transform.DOBlendableLocalMoveBy(new Vector3(0, -17, 0), 1.5f).SetEase(Ease.OutBounce);
        }
        else if(type == ItemType.HouseMove)
        {
            GameObject.Find("Global").GetComponent<MoveHouseScript>().Action();
        }
        else if(type == ItemType.RocketLaucher)
        {
            GameObject player = GameObject.Find("Player");
            if (player.GetComponent<PlayerAutoAttack>())
            {
                player.GetComponent<PlayerAutoAttack>().enabled = true;
                player.GetComponent<PlayerAutoAttack>().profebBullet = (GameObject)Resources.Load("Prefabs/Rocket");
                player.GetComponent<PlayerAutoAttack>().recoil = new Vector2(9000, 0);
                player.GetComponent<PlayerAutoAttack>().attackInterval = 0.5f;
                player.GetComponent<PlayerAutoAttack>().attackSpeed = 3;
            }
        }
        else if(type == ItemType.SubMachineGun)
        {
            GameObject player = GameObject.Find("Player");
            if (player.GetComponent<PlayerAutoAttack>())
            {
                player.GetComponent<PlayerAutoAttack>().enabled = true;
                player.GetComponent<PlayerAutoAttack>().profebBullet = (GameObject)Resources.Load("Prefabs/SubMachineGunBullet");
                player.GetComponent<PlayerAutoAttack>().recoil = Vector2.zero;
                player.GetComponent<PlayerAutoAttack>().attackInterval = 0.5f;
                player.GetComponent<PlayerAutoAttack>().attackSpeed = 10;
            }
        }
        else if(type == ItemType.Power)
        {
            // A PlayerPower is added on every pickup. Player stays disabled during the 0.25 s
            // scale-up and is re-enabled in OnComplete. The target is twice the current scale, so
            // 1 becomes 2, and a second pickup would make it 4.
            GameObject player = GameObject.Find("Player");
            player.AddComponent<PlayerPower>();
            player.GetComponent<Player>().enabled = false;

            player.transform.DOScale(new Vector2(player.transform.localScale.x*2, player.transform.localScale.y*2), 0.25f).SetEase(Ease.OutBack).OnComplete(() => {
                player.GetComponent<Player>().enabled = true;
            });
        }
        else if (type == ItemType.MachineGun)
        {
            GameObject player = GameObject.Find("Player");
            if (player.GetComponent<PlayerAutoAttack>())
            {
                player.GetComponent<PlayerAutoAttack>().enabled = true;
                player.GetComponent<PlayerAutoAttack>().profebBullet = (GameObject)Resources.Load("Prefabs/MachineGunBullet");
                player.GetComponent<PlayerAutoAttack>().recoil = Vector2.zero;
                player.GetComponent<PlayerAutoAttack>().attackInterval = 0.15f;
                player.GetComponent<PlayerAutoAttack>().attackSpeed = 10;
            }
        }
        else if(type == ItemType.Take)
        {
            // Starts EnemyTake's movement, then gives the player a DragObj bounded on the right at
            // 273, with the cursorTake texture and its point fields set to 110 and 250.
            GameObject.Find("EnemyTake").GetComponent<MoveObject>().ActionStart();
            GameObject player = GameObject.Find("Player");

            player.AddComponent<DragObj>();
            player.GetComponent<DragObj>().boundry = true;
            player.GetComponent<DragObj>().maxBoundryRight = 273;
            player.GetComponent<DragObj>().cursorTexture = Resources.Load<Texture2D>("Images/Scene/cursorTake");

            player.GetComponent<DragObj>().isOnEnter = true;
            player.GetComponent<DragObj>().pointX = 110;
            player.GetComponent<DragObj>().pointY = 250;
        }
        else if (type == ItemType.Special)
        {
            // The item's SpecialScript index is recorded in GM first, so the count shown below is
            // read back after that update.
            int index = GetComponent<SpecialScript>().Index;
            GM.Instance.UpdateDataSingleSpecial(index);
            // The counter is placed 25 px right of and 150 px above the item's screen position. It
            // grows to scale 1 over 0.3 s, holds for 2 s, shrinks over 0.1 s and is then
            // destroyed, about 2.4 s in all.
            Vector2 screenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            GameObject text_obj = Instantiate(Resources.Load<GameObject>("Prefabs/UI/Special"), GameObject.Find("Canvas").transform);
            text_obj.transform.position = new Vector3(screenPos.x + 25, screenPos.y + 150);
            text_obj.transform.Find("Text").GetComponent<Text>().text = "x " + GM.Instance.GetSpectialNumberFromData().ToString();

            Sequence s = DOTween.Sequence();
            s.Append(text_obj.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack));
            s.AppendInterval(2f);
            s.Append(text_obj.transform.DOScale(0, 0.1f).SetEase(Ease.Linear));
            s.AppendCallback(() =>
            {
                Destroy(text_obj);
            });
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == Pub.STRING_TAG_PLAYER)
        {
            // Trig runs first, so its effect is applied before the pickup sound plays and the item
            // is removed 0.01 s later.
            Trig();
            AudioManager.Instance.Play(clipGet, volGet);
            GameObject.DestroyObject(gameObject, 0.01f);
        }
    }
}
