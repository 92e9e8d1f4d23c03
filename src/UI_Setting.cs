/*
 * Gives scene-wide access to the settings component: Instance finds it on first use, caches it,
 * and logs an error and returns null when it is missing.
 */
using DG.Tweening;
using SA.Analytics.Google;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class UI_Setting : MonoBehaviour {
	protected static UI_Setting instance;

	public static UI_Setting Instance {
		get {
			if (instance == null) {
				instance = (UI_Setting)FindObjectOfType (typeof(UI_Setting));
				if (instance == null) {
					Debug.LogError ("UI_Setting Instance Error");
				}
			}
			return instance;
		}
	}
}
