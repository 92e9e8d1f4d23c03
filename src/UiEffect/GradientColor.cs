using UnityEngine;

namespace UiEffect {
	/// <summary>
	/// The two colours of a vertical gradient, top and bottom (on GradientBack).
	/// </summary>
	public class GradientColor : MonoBehaviour
	{
		public Color colorTop = new Color(1f, 1f, 1f, 1f);
		public Color colorBottom = new Color(1f, 1f, 1f, 1f);
	}
}
