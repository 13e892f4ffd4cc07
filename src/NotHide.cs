using UnityEngine;

public class NotHide : MonoBehaviour
{
    public GameObject player;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Detaching first matters, because an inactive parent would keep the player hidden after
        // SetActive(true).
        if (!player.activeInHierarchy)
        {
            player.transform.parent = null;
            player.SetActive(true);
        }
    }
}
