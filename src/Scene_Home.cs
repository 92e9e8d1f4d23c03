using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The home scene: starts the scenery and opens the question scene.
/// </summary>
public class Scene_Home : MonoBehaviour
{
    protected static Scene_Home instance;
    public static Scene_Home Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Scene_Home)FindObjectOfType(typeof(Scene_Home));
                if (instance == null)
                {
                    Debug.LogError("Scene_Home Instance Error");
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// こいのぼりが横切る秒数。1000 units in 60 s.
    /// </summary>
    int carpInterval = 60;
    /// <summary>
    /// 後ろのこいのぼりは、前のこいのぼりから(carpDelay)秒遅れて続く
    /// </summary>
    int carpDelay = 3;
    /// <summary>
    /// 流れ星が流れる秒数と、最初の流れ星までの秒数
    /// </summary>
    int starInterval = 3;
    int starDelay = 5;

    void Start()
    {
        // Bird 0 and carp 0 open their window at this moment; the others keep the window they are
        // given, so every window must end after it starts or the positions are not finite.
        int nowMsec = System.DateTime.Now.Hour * 3600000 + System.DateTime.Now.Minute * 60000 + System.DateTime.Now.Second * 1000 + System.DateTime.Now.Millisecond;

        Controller_FlyingCarp[] carps = FindObjectsOfType<Controller_FlyingCarp>();
        for (int i = 0; i < carps.Length; i++)
        {
            carps[i].myNum = i;
            carps[i].interval = carpInterval;
            carps[i].startMsec = nowMsec + i * carpDelay * 1000;
            carps[i].endMsec = carps[i].startMsec + carpInterval * 1000;
            // 画面の左外から右外へ
            carps[i].startX = -500f;
            carps[i].Init();
        }

        // Stars fall one after another, each in its own window.
        Controller_ShootingStar[] stars = FindObjectsOfType<Controller_ShootingStar>();
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].myNum = i;
            stars[i].interval = starInterval;
            stars[i].startMsec = nowMsec + (starDelay + i * starInterval) * 1000;
            stars[i].endMsec = stars[i].startMsec + starInterval * 1000;
            stars[i].startX = 250f;
            stars[i].startY = 500f;
            stars[i].Init();
        }

        // The others take their window from the inspector.
        foreach (Controller_Bird bird in FindObjectsOfType<Controller_Bird>())
        {
            bird.Init();
        }
        foreach (Controller_Bat bat in FindObjectsOfType<Controller_Bat>())
        {
            bat.Init();
        }
        foreach (Controller_Ghost ghost in FindObjectsOfType<Controller_Ghost>())
        {
            ghost.Init();
        }
        foreach (Controller_Pumpkin pumpkin in FindObjectsOfType<Controller_Pumpkin>())
        {
            pumpkin.Init();
        }
    }

    public void OpenQuestion()
    {
        Manager_Game.Instance.isQuestion = true;
        SceneManager.LoadScene("Scene_Question");
    }
}
