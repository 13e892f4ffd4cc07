using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Tests
{
    /// <summary>
    /// What the Achievement room holds, joined as the scene joins it: the wall of player-made achievements (B7),
    /// filled by the submission panel's Start (B8), with the player, the guide arrows and the config loaded.
    /// </summary>
    class AchievementRoom
    {
        public GameObject player, plant, arrow, boundry, messagebox, confirmbox, stand;
        public UIAchievement ui;
        public UIAchievementSlot[] slots = new UIAchievementSlot[3];
        public InputField email;

        public AchievementRoom(string record)
        {
            PlayerPrefs.SetString("data_save_" + Pub.g_dataIndex, record);
            GameObject entry = Host.Prefab("Prefabs/Achievement/PlayerSteamInfo", Entry);
            Sprite defaultPic = DefaultPic();
            Host.Build(() =>
            {
                new GameObject("Global").AddComponent<GM>();
                new GameObject("AudioManager").AddComponent<AudioManager>();
                player = Player();

                plant = new GameObject("Plant");
                Child(Child(plant, "0"), "Achievements").AddComponent<OrderScript>();
                AchievementReady ready = new GameObject("AchievementsReady").AddComponent<AchievementReady>();
                ready.plant = plant;
                ready.prefab = entry;

                arrow = new GameObject("TipArrow");
                arrow.AddComponent<MoveObject>().auto = false;
                boundry = new GameObject("BoundryArrow");
                new GameObject("ErrorLog").AddComponent<Text>();

                ui = new GameObject("UIAchievement", typeof(RectTransform)).AddComponent<UIAchievement>();
                ui.player = player;
                ui.tip = Child(ui.gameObject, "Tip");
                ui.content = Child(ui.gameObject, "Content");
                ui.mask = Child(ui.gameObject, "Mask");
                email = Child(ui.content, "Email").AddComponent<InputField>();
                ui.email = email.gameObject;
                messagebox = Child(ui.gameObject, "MessageBox");
                Child(messagebox, "Content").AddComponent<Text>();
                confirmbox = Child(ui.gameObject, "ConfirmBox");
                Child(confirmbox, "Index").AddComponent<Text>();
                messagebox.transform.localScale = confirmbox.transform.localScale = Vector3.zero;
                ui.messagebox = messagebox;
                ui.confirmbox = confirmbox;
                ui.transform.localScale = Vector3.zero;
                MoveObject open = ui.gameObject.AddComponent<MoveObject>();
                open.auto = open.loop = false;
                open.arrayMove = new[] { new MoveAction { type = ActionType.Scale, time = 0.3f, x = 1f, y = 1f, z = 1f } };
                ui.mask.AddComponent<MoveObject>().auto = false;
                stand = new GameObject("ShowAchievement");
                stand.AddComponent<BoxCollider2D>();
                ShowAchievementUI show = stand.AddComponent<ShowAchievementUI>();
                show.achievement = ui.gameObject;
                show.mask = ui.mask;
                show.player = player;
                ui.slots = new GameObject[3];
                for (int i = 0; i < 3; i++)
                {
                    slots[i] = Slot(ui.content, i, defaultPic);
                    ui.slots[i] = slots[i].gameObject;
                }
            });
            Pub.g_curLanguage = "english";
            GM.Instance.loadConfig();
        }

        public static GameObject Player()
        {
            GameObject player = new GameObject("Player") { tag = "Player" };
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<BoxCollider2D>();
            Child(player, "GroundCheck");
            Child(player, "CeilingCheck");
            Child(player, "Sprite").AddComponent<Animator>();
            player.AddComponent<Player>();
            return player;
        }

        /// <summary>The scene's own picture in a slot until the player picks one.</summary>
        public static Sprite DefaultPic()
        {
            Sprite pic = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
            pic.name = "pic_default";
            return pic;
        }

        /// <summary>A submission slot: its notice, title and content fields, picture and lock.</summary>
        public static UIAchievementSlot Slot(GameObject parent, int index, Sprite pic)
        {
            GameObject slot = Child(parent, "Slot" + index);
            Child(Child(slot, "TextInfo"), "Text").AddComponent<Text>().gameObject.AddComponent<Localization>();
            Child(slot, "InputTitle").AddComponent<InputField>();
            Child(slot, "InputContent").AddComponent<InputField>();
            Child(Child(slot, "Pic"), "Image").AddComponent<Image>().sprite = pic;
            Child(slot, "Lock");
            return slot.AddComponent<UIAchievementSlot>();
        }

        /// <summary>The wall entry prefab: a name flag and three slots, each with its box.</summary>
        public static GameObject Entry()
        {
            GameObject root = new GameObject("PlayerSteamInfo");
            GameObject name = Child(Child(root, "Flag"), "Name");
            name.AddComponent<TextMesh>();
            name.AddComponent<MeshRenderer>();
            for (int i = 0; i < 3; i++)
            {
                GameObject slot = Child(root, "Achievement" + (i + 1));
                slot.transform.localPosition = new Vector3(0.75f * i, 3.4f * i, 0f);
                GameObject go = Child(slot, "AchievementBox");
                go.AddComponent<BoxCollider2D>();
                AchievementBox box = go.AddComponent<AchievementBox>();
                box.objInit = Child(go, "Init");
                box.objUnactived = Child(go, "Unactived");
                box.objActived = Child(go, "Actived");
                box.objActived.AddComponent<SpriteRenderer>();
                box.text = Child(go, "Text");
                AchievmentShowTextScript show = box.text.AddComponent<AchievmentShowTextScript>();
                show.textTitle = Child(box.text, "Title").AddComponent<Text>();
                show.textContent = Child(box.text, "Content").AddComponent<Text>();
                box.objUnactived.SetActive(false);
                box.objActived.SetActive(false);
                box.text.SetActive(false);
            }
            root.AddComponent<AchievementBoxLoc>();
            return root;
        }

        public static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }
    }
}
