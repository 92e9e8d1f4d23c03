/*
 * Keeps one panel, found by name at load, hidden until Open is called with its name, and hides any
 * panel passed to Close while also closing the shared popup.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Controller_InputUI : MonoBehaviour
{
    protected static Controller_InputUI instance;
    private GameObject WhatTimeXmin;

    /// <summary>
    /// Looks the component up in the scene on first use and caches it; if none exists it logs an
    /// error and returns null.
    /// </summary>
    public static Controller_InputUI Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_InputUI)FindObjectOfType(typeof(Controller_InputUI));
                if (instance == null)
                {
                    Debug.LogError("Controller_InputUI Instance Error");
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        WhatTimeXmin = GameObject.Find("WhatTimeXmin");
        WhatTimeXmin.SetActive(false);
    }

    void Start()
    {

    }

    public void Open(string WHICH)
    {
        switch (WHICH)
        {
            // Any other name matches no case and does nothing.
            case "WhatTimeXmin": WhatTimeXmin.SetActive(true); break;
        }
    }

    public void Close(GameObject WHICH)
    {
        WHICH.SetActive(false);
        Controller_Popup.Instance.Close();
    }

}
