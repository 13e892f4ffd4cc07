using UnityEngine;
/// <summary>
/// 挂载一个在Main摄像机身上 后面镜头移动方式要参考
/// </summary>
public class LerpFollow : MonoBehaviour
{
    public float speed=1f;
    public GameObject target;
    GameObject player;
    /// <summary>
    /// Set in OnDestroy; Update stops once the script is being torn down.
    /// </summary>
    bool isDestroy=false;//删除脚本的开关
    // Start is called before the first frame update
    void Start()
    {
        player=GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (isDestroy)
        {
            return;
        }
        if (player&&!player.GetComponent<Player>().IsDead)
        {
            // Only x follows the target; y and z stay fixed, easing by deltaTime*speed each frame.
            transform.position=Vector3.Lerp(transform.position, new Vector3(target.transform.position.x, transform.position.y, transform.position.z), Time.deltaTime * speed);
        }
    }

    void OnDestroy()
    {
        isDestroy=true;
    }
}
