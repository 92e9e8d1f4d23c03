using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The list of phrases the child can record. One node is made per phrase from the VoiceNode
/// template, named VoiceNode_n, where n indexes voiceText.
/// </summary>
public class Controller_UserVoiceList : MonoBehaviour
{
    protected static Controller_UserVoiceList instance;
    public static Controller_UserVoiceList Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Controller_UserVoiceList)FindObjectOfType(typeof(Controller_UserVoiceList));
                if (instance == null)
                {
                    Debug.LogError("Controller_UserVoiceList Instance Error");
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// 録音ファイル名の頭。Controller_Recording cuts these 12 characters to find VoiceNode_n.
    /// </summary>
    public const string FILE_PREFIX = "UserVoice_J_";

    /// <summary>
    /// The Japanese time parts in the order Manager_Sounds speaks them: start message, am, pm,
    /// hours 1 to 12 (n = 2 + hour), minutes 0 to 59 (n = 15 + minute), close message.
    /// </summary>
    [HideInInspector]
    public string[] voiceText;

    /// <summary>
    /// Inactive template; the nodes are made beside it.
    /// </summary>
    public GameObject VoiceNode;
    /// <summary>
    /// The record popup, opened by a node's tap.
    /// </summary>
    public GameObject Popup_Record;

    void Awake()
    {
        List<string> texts = new List<string>();
        texts.Add("いまは");
        texts.Add("ごぜん");
        texts.Add("ごご");
        for (int h = 1; h <= 12; h++)
        {
            texts.Add(h + "じ");
        }
        for (int m = 0; m < 60; m++)
        {
            texts.Add(m + "ふん");
        }
        texts.Add("だよ");
        voiceText = texts.ToArray();
    }

    void Start()
    {
        for (int n = 0; n < voiceText.Length; n++)
        {
            GameObject node = Instantiate(VoiceNode, VoiceNode.transform.parent);
            node.name = "VoiceNode_" + n;
            node.SetActive(true);
            node.GetComponent<Controller_VoiceNode>().Init(n, voiceText[n]);
        }
    }
}
