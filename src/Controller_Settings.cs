/*
 * Holds time fields and a clock-mode flag, true by default, as public state with no logic of its
 * own. The lazy Instance getter finds it in the scene and logs an error if it is absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller_Settings : MonoBehaviour
{
    protected static Controller_Settings instance;
    public static Controller_Settings Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_Settings)FindObjectOfType(typeof(Controller_Settings));

                if (instance == null)
                {
                    Debug.LogError("Controller_Settings Instance Error");
                }
            }

            return instance;
        }
    }

    //現在時刻を取りたい！
    public int curMonth; //現在月
    public int now_h;
    public int now_m;
    public int now_s;

    public bool isClockMode = true;

    void Awake()
    {
    }

    
    void Start()
    {
    }

}
