/*
 * Shows and hides the answer feedback panel and a tap hint. Show_Response activates the panel and
 * hands the status to Controller_Response_Review. Show_SignTap places the hint over a target after
 * a delay, which Close_SignTap can cancel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

//正解の時に表示する
public class Controller_Question_Response : MonoBehaviour
{
    protected static Controller_Question_Response instance;
    public static Controller_Question_Response Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_Question_Response)FindObjectOfType(typeof(Controller_Question_Response));

                if (instance == null)
                {
                    Debug.LogError("Controller_Question_Response Instance Error");
                }
            }

            return instance;
        }
    }

    public GameObject Response;
    public GameObject Sign_Tap;

    private Coroutine C_Show;

    // Start is called before the first frame update
    void Start()
    {
    }

    void Awake()
    {
        // Both start hidden; they appear only through Show_Response and Show_SignTap.
        Response.SetActive(false);
        Sign_Tap.SetActive(false);
    }

    public void Show_Response(string STATUS)
    {
        Response.SetActive(true);
        // STATUS is passed through unchanged; Controller_Response_Review.Show handles "Great" and
        // "Sad".
        Controller_Response_Review.Instance.Show(STATUS);
    }

    public void Close_Response()
    {
        Response.SetActive(false);
    }

    public void Show_SignTap(GameObject TARGET, float DELAY_TIME)
    {
       // DELAY_TIME is in seconds. The handle is kept so Close_SignTap can cancel a show still
       // waiting; a show still waiting from an earlier call is cancelled here.
       if (C_Show != null) { StopCoroutine(C_Show); }
       C_Show = StartCoroutine(StartShow(TARGET, DELAY_TIME));
    }
    IEnumerator StartShow(GameObject TARGET, float DELAY_TIME)
    {
        yield return new WaitForSeconds(DELAY_TIME);
        Sign_Tap.SetActive(true);
        // A zero-length tween moves the hint at once to the target's world x and y.
        Sign_Tap.transform.DOMove(new Vector2(TARGET.transform.position.x, TARGET.transform.position.y), 0);
    }
    public void Close_SignTap()
    {
        if (C_Show != null)
        {
            StopCoroutine(C_Show);
            C_Show = null;
        }
        // Hides the hint whether or not a delayed show was still pending.
        Sign_Tap.SetActive(false);
    }
}
