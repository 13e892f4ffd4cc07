using UnityEngine;

class Pub
{

    //================Tags================
    public static string STRING_TAG_LOC_TRIGGER = "LocTrigger";
    public static string STRING_TAG_PLAYER = "Player";
    public static string STRING_TAG_GROUND = "Ground";
    public static string STRING_TAG_ENEMY = "Enemy";
    public static string STRING_TAG_PORTAL_COLLIDE = "PortalCollide";
    public static string STRING_TAG_LOC_SAVE = "LocSave";
    public static string STRING_TAG_LOC_SHAKE = "LocShake";
    public static string STRING_TAG_LOC_FINISH = "LocFinish";
    public static string STRING_TAG_OTHER_FLY = "OtherFly";
    public static string STRING_TAG_PUSH_STOP = "Stop";
    public static string STRING_TAG_PUSH_PUSH = "Push";
    public static string STRING_TAG_DEFAULT = "Untagged";
    public static string STRING_TAG_BULLET_IGNORE = "BulletIgnore";
    //==============EX语言包 string=================
    public const string STRING_EX_LANGUAGE_CNS = "schinese";
    public const string STRING_EX_LANGUAGE_CNT = "tchinese";
    public const string STRING_EX_LANGUAGE_ENG = "english";
    public const string STRING_EX_LANGUAGE_FNC = "french";
    public const string STRING_EX_LANGUAGE_GEM = "german";
    public const string STRING_EX_LANGUAGE_ITA = "italian";
    public const string STRING_EX_LANGUAGE_PTG = "portuguese";
    public const string STRING_EX_LANGUAGE_KOE = "koreana";
    public const string STRING_EX_LANGUAGE_SPN = "spanish";
    public const string STRING_EX_LANGUAGE_POL = "polish";
    public const string STRING_EX_LANGUAGE_TUK = "turkish";
    public const string STRING_EX_LANGUAGE_RUS = "russian";
    public const string STRING_EX_LANGUAGE_JPN = "japanese";

    //================data string==================
    public const string STRING_DATA_SAVE = "data_save_";
    public const string STRING_DATA_VOLUME = "data_volume";
    public const string STRING_DATA_WINDOW = "data_window";
    //===============effect string============
    public const string STRING_EFFECT_UI_CRASH = "Prefabs/Effect/ImageCrash";
    public const string STRING_EFFECT_UI_BOOM = "Prefabs/Effect/ImageBoom";
    public const string STRING_EFFECT_UI_CRACK = "Prefabs/Effect/ImageCrack";
    
    public const string STRING_EFFECT_OBJECT_CRASH = "Prefabs/Effect/EffectCrash";
    public const string STRING_EFFECT_OBJECT_BOOM = "Prefabs/Effect/EffectBoom";
    public const string STRING_EFFECT_OBJECT_MELT = "Prefabs/Effect/EffectMelt";
    public const string STRING_EFFECT_OBJECT_SPLASH = "Prefabs/Effect/EffectSplash";
    public const string STRING_EFFECT_OBJECT_SMASH = "Prefabs/Effect/EffectSmash";
    public const string STRING_EFFECT_OBJECT_CRACK = "Prefabs/Effect/EffectCrack";

    public const float g_pushEffectScale = 0.65f;
    public const float g_pushEffectTime = 0.65f;

    public static float g_imageBlackTime = 0.65f;
    
    
    /// <summary>
    /// bumb
    /// 音效：bumb
    /// </summary>
    public const string STRING_AUDIO_BUMB = "Audio/bumb";

    /// <summary>
    /// convert
    /// 音效：convert
    /// </summary>
    public const string STRING_AUDIO_CONVERT = "Audio/convert";

    /// <summary>
    /// light_hit
    /// 音效：light_hit
    /// </summary>
    public const string STRING_AUDIO_LIGHT_HIT = "Audio/light_hit";

    /// <summary>
    /// punchFly
    /// 音效：punchFly
    /// </summary>
    public const string STRING_AUDIO_PUNCHFLY = "Audio/punchFly";

    /// <summary>
    /// die1
    /// 音效：die1
    /// </summary>
    public const string STRING_AUDIO_DIE_1 = "Audio/die1";

    /// <summary>
    /// die2
    /// 音效：die2
    /// </summary>
    public const string STRING_AUDIO_DIE_2 = "Audio/die2";

    /// <summary>
    /// jump
    /// 音效：jump
    /// </summary>
    public const string STRING_AUDIO_JUMP= "Audio/jump";

    /// <summary>
    /// error
    /// 音效：error
    /// </summary>
    public const string STRING_AUDIO_ERROR = "Audio/error";

    /// <summary>
    /// bounce
    /// 音效：bounce
    /// </summary>
    public const string STRING_AUDIO_BOUNCE = "Audio/bounce";

    /// <summary>
    /// ko
    /// 音效：ko
    /// </summary>
    public const string STRING_AUDIO_KO = "Audio/ko";

    /// <summary>
    /// bounce
    /// 音效：bounce
    /// </summary>
    public const string STRING_AUDIO_STEP = "Audio/bounce";

    /// <summary>
    /// crash_others
    /// 音效：crash_others
    /// </summary>
    public const string STRING_AUDIO_CRASH_OTHERS = "Audio/crash_others";

    /// <summary>
    /// earth_quake
    /// 音效：earth_quake
    /// </summary>
    public const string STRING_AUDIO_EARTH_QUAKE = "Audio/earth_quake";

    /// <summary>
    /// menu
    /// 音效：menu
    /// </summary>
    public const string STRING_AUDIO_MENU = "Audio/menu";

    /// <summary>
    /// break_wall
    /// 音效：break_wall
    /// </summary>
    public const string STRING_AUDIO_BREAK_WALL = "Audio/break_wall";

    /// <summary>
    /// boom
    /// 音效：boom
    /// </summary>
    public const string STRING_AUDIO_BOOM = "Audio/boom";

    /// <summary>
    /// melt
    /// 音效：melt
    /// </summary>
    public const string STRING_AUDIO_MELT = "Audio/melt";

    /// <summary>
    /// sink
    /// 音效：sink
    /// </summary>
    public const string STRING_AUDIO_SINK = "Audio/sink";

    /// <summary>
    /// get_item
    /// 音效：get_item
    /// </summary>
    public const string STRING_AUDIO_GET_ITEM = "Audio/get_item";

    /// <summary>
    /// key
    /// 音效：key
    /// </summary>
    public const string STRING_AUDIO_KEY = "Audio/key";

    /// <summary>
    /// glass
    /// 音效：glass
    /// </summary>
    public const string STRING_AUDIO_GLASS = "Audio/glass";

    /// <summary>
    /// house_begin
    /// 音效：house_begin
    /// </summary>
    public const string STRING_AUDIO_HOUSE_BEGIN = "Audio/house_begin";

    /// <summary>
    /// house
    /// 音效：house
    /// </summary>
    public const string STRING_AUDIO_HOUSE_BGM = "Audio/Bgm/house";

    /// <summary>
    /// boss_hit
    /// 音效：boss_hit
    /// </summary>
    public const string STRING_AUDIO_BOSS_HIT = "Audio/boss_hit";

    /// <summary>
    /// normal_bullet
    /// 音效：normal_bullet
    /// </summary>
    public const string STRING_AUDIO_NORMAL_BULLET = "Audio/normal_bullet";

    /// <summary>
    /// win
    /// 音效：win
    /// </summary>
    public const string STRING_AUDIO_WIN = "Audio/win";

    /// <summary>
    /// congratulations
    /// 音效：congratulations
    /// </summary>
    public const string STRING_AUDIO_CONGRATULATIONS = "Audio/congratulations";

    /// <summary>
    /// out
    /// 音效：out
    /// </summary>
    public const string STRING_AUDIO_OUT = "Audio/out";

    /// <summary>
    /// alert
    /// 音效：alert
    /// </summary>
    public const string STRING_AUDIO_TANK_LAST = "Audio/alert";
    
    /// <summary>
    /// trip1
    /// 音效：trip1
    /// </summary>
    public const string STRING_AUDIO_TRIP_1 = "Audio/trip1";

    /// <summary>
    /// trip2
    /// 音效：trip2
    /// </summary>
    public const string STRING_AUDIO_TRIP_2 = "Audio/trip2";

    /// <summary>
    /// trip3
    /// 音效：trip3
    /// </summary>
    public const string STRING_AUDIO_TRIP_3 = "Audio/trip3";

    /// <summary>
    /// trip4
    /// 音效：trip4
    /// </summary>
    public const string STRING_AUDIO_TRIP_4 = "Audio/trip4";

    /// <summary>
    /// trip5
    /// 音效：trip5
    /// </summary>
    public const string STRING_AUDIO_TRIP_5 = "Audio/trip5";

    /// <summary>
    /// trip6
    /// 音效：trip6
    /// </summary>
    public const string STRING_AUDIO_TRIP_6 = "Audio/trip6";

    /// <summary>
    /// correct
    /// 音效：correct
    /// </summary>
    public const string STRING_AUDIO_SAVE = "Audio/correct";

    /// <summary>
    /// correct
    /// 音效：correct
    /// </summary>
    public const string STRING_AUDIO_CORRECT = "Audio/correct";

    /// <summary>
    /// bgm
    /// 音效：bgm
    /// </summary>
    public const string STRING_AUDIO_BGM1 = "Audio/Bgm/bgm1";

    /// <summary>
    /// bgm
    /// 音效：bgm
    /// </summary>
    public const string STRING_AUDIO_BGM2 = "Audio/Bgm/bgm2";

    /// <summary>
    /// bgm
    /// 音效：bgm
    /// </summary>
    public const string STRING_AUDIO_BGM3 = "Audio/Bgm/bgm3";

    /// <summary>
    /// bgm
    /// 音效：bgm
    /// </summary>
    public const string STRING_AUDIO_BGM4 = "Audio/Bgm/bgm4";

    /// <summary>
    /// pipe
    /// 音效：pipe
    /// </summary>
    public const string STRING_AUDIO_PIPE = "Audio/pipe";

    /// <summary>
    /// laugh_at
    /// 音效：laugh_at
    /// </summary>
    public const string STRING_AUDIO_LAUGH_AT = "Audio/laugh_at";

    /// <summary>
    /// lose
    /// 音效：lose
    /// </summary>
    public const string STRING_AUDIO_LOSE = "Audio/lose";

    //==================Variable=====================
    public static LevelConfig g_levelConfig = new LevelConfig();//所有关卡与关卡名称的数据配置
    public static TextConfig g_textConfig = new TextConfig();//文本信息
    public static int g_selectSaveIndex = 0;//现在应该保存哪个存档
    public static string g_curLanguage;//游戏语言
    /// <summary>
    /// Set by any checkpoint trigger. Player uses it so the non-dynamic save sound plays only the
    /// first time.
    /// </summary>
    public static bool g_save = false;//是否需要存储关卡之类的信息

    public static bool g_3d = false;

    //背景是否翻转
    public static bool g_gravityDown = true;
    /// <summary>
    /// While true, Player.Move forces horizontal input to zero.
    /// </summary>
    public static bool g_finish = false;//在结尾不能动

    public static string g_currentLevel = "1";//现在在玩哪一个关卡
    /// <summary>
    /// With dynamic checkpoints this holds the last checkpoint position. Re-touching the same point
    /// does not replay the save sound.
    /// </summary>
    public static Vector3 g_locSave = Vector3.zero;//存储时的位置位置
    public static Vector3 g_lastNoLoc = Vector3.zero;//当有什么不能继续突破的东西时的位置坐标
    public static bool g_pushTextActiveLock = true;//推text锁
    public static bool g_beginFlag = false;//游戏开始吗

    public static bool g_newLevelAnim = false;//是否要播放新关卡动画
    public static bool g_mainIs3d = false;//存储时的3d setting
    public static bool g_mainIsGravityDown = true;//存储时的重力setting

    public static bool g_isInMain = false;//是否在主菜单
    /// <summary>
    /// When true, the first death fades out the new-level music and clears this flag.
    /// </summary>
    public static bool g_isNew = false;//当前关卡是新的吗

    public static int g_dataIndex = 1;//数据库下标

    public static bool g_pushNew = true;//第一次推是新建立不成功

    public static bool g_musicWin = false;//通关后

    public static bool g_key = false;//是否拿到钥匙

    /// <summary>
    /// -1 is the starting value of each achievement slot.
    /// </summary>
    public static int g_achivement_1 = -1;
    public static int g_achivement_2 = -1;
    public static int g_achivement_3 = -1;

    public static bool g_hack = false;
    public static bool g_develop = false;

    public static int g_hackNumber = 0;

    public static bool g_basedOnCloud = true;

    public static PlantFormType g_plantForm;

}
