/*
 * Sets a clock face Image to a fine or rough sprite, chosen first in Awake from Btn_ClockScale's
 * isFine flag and later by changeSprite, and dims it through setAlpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller_ClockPlate : MonoBehaviour
{
	protected static Controller_ClockPlate instance;

	public static Controller_ClockPlate Instance
	{
		get
		{
			if(instance == null)
			{
				instance = (Controller_ClockPlate)FindObjectOfType(typeof(Controller_ClockPlate));
				if (instance == null) 
				{
					Debug.LogError("Controller_ClockPlate Instance Error");
				}
			}
			return instance;
		}
	}

	private Image image;
	public Sprite pFine;
	public Sprite pRough;

	void Awake()
	{
		image = this.gameObject.GetComponent<Image>();
		if(Btn_ClockScale.Instance.isFine)
		{
			image.sprite = pFine;
		}
		else
		{
			image.sprite = pRough;
		}
	}

	public void changeSprite(bool STATUS)
	{
		// true selects pRough, false selects pFine.
		if(STATUS)
		{
			image.sprite = pRough;
		}
		else
		{
			image.sprite = pFine;
		}
	}

	public void setAlpha(bool STATUS)
	{
		Color c;
		c = image.color;

		// true gives 0.7 alpha and false full opacity; only the alpha channel changes.
		if(STATUS)
		{
			c.a = 0.7f;	
		}
		else
		{
			c.a = 1f;
		}
		
		image.color = c;
	}
}
