/*
 * Shows an icon for the current question type, hidden from Awake onward until other code activates
 * it, and swaps its sprite through SetType.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller_Icon_QuestionType : MonoBehaviour
{
	protected static Controller_Icon_QuestionType instance;

	public static Controller_Icon_QuestionType Instance
	{
		get
		{
			if(instance == null)
			{
				instance = (Controller_Icon_QuestionType)FindObjectOfType(typeof(Controller_Icon_QuestionType));
				if (instance == null) 
				{
					Debug.LogError("Controller_Icon_QuestionType Instance Error");
				}
			}
			return instance;
		}
	}

	private Image image;

	public Sprite[] Qt = new Sprite[2];

	void Awake()
	{
		gameObject.SetActive(false);

		image = gameObject.GetComponent<Image>();
		image.sprite = Qt[0];
	}

	public void SetType(int TYPE)
	{
		// TYPE is 1-based: 1 selects Qt[0], 2 selects Qt[1].
		image.sprite = Qt[TYPE - 1];
	}
}
