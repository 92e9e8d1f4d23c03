/*
 * Toggles between clock mode, where the hands follow the current time, and free mode, and shows
 * the Japanese or English sprite for the device language. While clock mode is on the button shows
 * the "Off" sprite, and while it is off the "On" sprite. The mode itself lives in
 * Controller_Clock.isClockMode, which Awake reads to pick the first sprite. Taps, SetFreeMode and
 * SetClockMode all update that flag and the plate's alpha together. The setGray, setActive and
 * setDisplay methods only tint and enable or disable the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_ClockMode : MonoBehaviour
{
	protected static Btn_ClockMode instance;   //このクラスの唯一のインスタンス
	/// <summary>
	/// Cached after the first FindObjectOfType lookup; if no instance is in the scene, it logs an
	/// error and returns null.
	/// </summary>
	public static Btn_ClockMode Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (Btn_ClockMode)FindObjectOfType(typeof(Btn_ClockMode));  //objectを返す
				if (instance == null)
				{
					Debug.LogError(typeof(Btn_ClockMode) + " Instance Error");
				}
			}

			return instance;
		}
	}

	private Image image;

	public Sprite pClockOn_J;
	public Sprite pClockOn_E;

	public Sprite pClockOff_J;
	public Sprite pClockOff_E;

	Button button;

	void Awake()
	{
		image = this.GetComponent<Image>();
		button = GetComponent<Button>();

		// Controller_Clock.Instance must already be reachable during Awake.
		if (Controller_Clock.Instance.isClockMode)
		{
			if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
			{
				image.sprite = pClockOff_J;
			}
			else
			{
				image.sprite = pClockOff_E;
			}
		}
		else
		{
			if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
			{
				image.sprite = pClockOn_J;
			}
			else
			{
				image.sprite = pClockOn_E;
			}
		} 
	}

	// Use this for initialization
	void Start()
	{
	}

	public void setGray()
	{
		// A 0.3 grey tint marks the button as disabled, matching button.interactable = false.
		image.color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
		button.interactable = false;
	}

	public void setActive()
	{
		image.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		button.interactable = true;
	}

	public void setDisplay()
	{
		// The state comes from isAutoRepeat: the button is disabled while auto-repeat runs.
		if (Manager_Game.Instance.isAutoRepeat)
		{
			button.interactable = false;
			image.color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
		}
		else
		{
			button.interactable = true;
			image.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
	}

	public void OnMouseDown()
	{
		// Ignored while the how-to panel is open.
		if (Manager_Game.Instance.isHowto == true) return;
		Manager_Sounds.Instance.PlaySE(Manager_Sounds.SE.UI);
        SA.Analytics.Google.Manager.Client.SendEventHit("ClockMode", "button", "Scene_Home", 1);
        if (Controller_Clock.Instance.isClockMode == true)
		{
			if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
			{
				image.sprite = pClockOn_J;
			}
			else
			{
				image.sprite = pClockOn_E;
			}
			Controller_ClockPlate.Instance.setAlpha(true);
			Controller_Clock.Instance.isClockMode = false;
		}
		else
		{
			if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
			{
				image.sprite = pClockOff_J;
			}
			else
			{
				image.sprite = pClockOff_E;
			}
			// The hands snap to the current time before clock mode is flagged on.
			Hand_Hour.Instance.setCurTime();
			Hand_Min.Instance.setCurTime();
			Hand_Sec.Instance.setCurTime();
			Controller_ClockPlate.Instance.setAlpha(false);
			Controller_Clock.Instance.isClockMode = true;
		}
	}

	/// <summary>
	/// Does the same as the tap's free-mode branch, but with no sound, analytics or how-to check.
	/// </summary>
	public void SetFreeMode()
	{
		if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
		{
			image.sprite = pClockOn_J;
		}
		else
		{
			image.sprite = pClockOn_E;
		}
		Controller_ClockPlate.Instance.setAlpha(true);
		Controller_Clock.Instance.isClockMode = false;
	}

	/// <summary>
	/// Does the same as the tap's clock-mode branch, for callers outside the button.
	/// </summary>
	public void SetClockMode()
	{
		if (Manager_Game.Instance.IsDeviceLanguage() == "Japanese")
		{
			image.sprite = pClockOff_J;
		}
		else
		{
			image.sprite = pClockOff_E;
		}
		Hand_Hour.Instance.setCurTime();
		Hand_Min.Instance.setCurTime();
		Hand_Sec.Instance.setCurTime();
		Controller_ClockPlate.Instance.setAlpha(false);
		Controller_Clock.Instance.isClockMode = true;
	}
}
