/*
 * Shows a remote rectangular ad that stays hidden until three NCMB downloads succeed in sequence.
 * CheckAdRectId fetches the current ad id, DisplayAd fetches the language-specific image, and
 * GetLinkURL fetches the target URL and only then activates the object. Any failed download sends
 * an analytics event and leaves the button hidden. A tap opens the link and stores a pressed flag,
 * so the same ad id is not shown again until the downloaded id changes.
 */
using SA.Analytics.Google;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// NCMB
using NCMB;

public class Btn_Ad_Rect : MonoBehaviour
{
    /// <summary>
    /// Receives the downloaded sprite; kept disabled until the image has loaded.
    /// </summary>
    public Image imageObj;


    /// <summary>
    /// 1 after the user tapped the ad, 0 otherwise; persisted under "isPressedAdRect" and 0 when
    /// the key does not exist yet.
    /// </summary>
    private int isPressedAdRect;
    /// <summary>
    /// Stays empty until GetLinkURL succeeds.
    /// </summary>
    private string adLink = string.Empty;

    void Start()
    {
        // Hidden first so nothing appears before the whole download chain finishes.
        this.gameObject.SetActive(false);
        imageObj.enabled = false;
        CheckAdRectId();
    }

    private void CheckAdRectId()
    {
        // Stays empty when no id was stored before.
        string AdRect_id = string.Empty;
        if (PlayerPrefs.HasKey("isPressedAdRect"))
        {
            isPressedAdRect = PlayerPrefs.GetInt("isPressedAdRect");
        }
        if (PlayerPrefs.HasKey("AdRect_id"))
        {
            AdRect_id = PlayerPrefs.GetString("AdRect_id");
        }
        NCMBFile file = new NCMBFile("AdRect_id.txt");
        file.FetchAsync((byte[] fileData, NCMBException error) => {
            if (error != null)
            {
                Manager.Client.SendEventHit("failedDL_ad_id", "failed", "Btn_Ad_Rect", 1);
                this.gameObject.SetActive(false);
            }
            else
            {
                string ad = Encoding.UTF8.GetString(fileData);
                // A tapped ad is shown again only for a new id: with stored id "A" and flag 1, a
                // download of "A" shows nothing and "B" shows the ad. When the flag is 0 the ad is
                // always shown.
                if (isPressedAdRect == 1)
                {
                    if (AdRect_id != ad)
                    {
                        DisplayAd();
                    }
                }
                else
                {
                    DisplayAd();
                }
                // Stored whether or not the ad is displayed, so the next launch compares against
                // the latest id.
                PlayerPrefs.SetString("AdRect_id", ad);
                PlayerPrefs.Save();
            }
        });
    }
    private void DisplayAd()
    {
        // A newly displayed ad counts as untapped.
        isPressedAdRect = 0;
        PlayerPrefs.SetInt("isPressedAdRect", isPressedAdRect);
        PlayerPrefs.Save();

        string imageName = string.Empty;
        if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
        {
            imageName = "ad_rect_i_j.png";
        }
        else
        {
            imageName = "ad_rect_i_e.png";
        }

        NCMBFile image = new NCMBFile(imageName);
        image.FetchAsync((byte[] imageData, NCMBException error) =>
        {
            if (error != null)
            {
                Manager.Client.SendEventHit("failedDL_Image", "failed", "Btn_Ad_Rect", 1);
                this.gameObject.SetActive(false);
            }
            else
            {
                // ここに写真を表示させる処理
                Texture2D texture = new Texture2D(1, 1);
                // LoadImage resizes the 1x1 placeholder texture to the decoded image size.
                texture.LoadImage(imageData);
                // Fixed 480x234 rectangle from the bottom-left with a bottom-left pivot, so the
                // image must be at least that size.
                imageObj.sprite = Sprite.Create(texture, new Rect(0, 0, 480f, 234f), Vector2.zero);
                imageObj.enabled = true;

                // Chained here so the button appears only once both the image and the link are
                // ready.
                GetLinkURL();
            }
        });
    }

    private void GetLinkURL()
    {
        NCMBFile link = new NCMBFile("link_ios.txt");
        link.FetchAsync((byte[] fileData, NCMBException error) => {
            if (error != null)
            {
                Manager.Client.SendEventHit("failedDL_Link", "failed", "Btn_Ad_Rect", 1);
                this.gameObject.SetActive(false);
            }
            else
            {
                Manager.Client.SendEventHit("successDL_adBanner", "success", "Btn_Ad_Rect", 1);
                adLink = Encoding.UTF8.GetString(fileData);
                this.gameObject.SetActive(true);
            }
        });
    }

    public void OnMouseDown()
    {
        Manager.Client.SendEventHit("btn_Ad_Rect", "button", "Scene_Home", 1);
        // Makes CheckAdRectId suppress this same id on later launches.
        isPressedAdRect = 1;
        PlayerPrefs.SetInt("isPressedAdRect", isPressedAdRect);
        PlayerPrefs.Save();
        Application.OpenURL(adLink);
        this.gameObject.SetActive(false);
    }
}
