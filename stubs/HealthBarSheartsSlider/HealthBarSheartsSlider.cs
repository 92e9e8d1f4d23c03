// Stand-in for the HealthBarSheartsSlider asset (the recording popup's remaining-time bar): it keeps
// currentHp (0..100, full at start) and logs it each time it enters another tenth of the bar,
// e.g. "[hpbar] currentHp 50", so a recording's countdown shows without a line per frame.
// Host.Resetting starts a new, full bar.
using System;
using UnityEngine;

public class HealthBarSheartsSlider
{
    static HealthBarSheartsSlider instance;

    static HealthBarSheartsSlider()
    {
        Host.Resetting += () => instance = null;
    }

    public static HealthBarSheartsSlider Instance
    {
        get
        {
            if (instance == null) { instance = new HealthBarSheartsSlider(); }
            return instance;
        }
    }

    float hp = 100f;

    public float currentHp
    {
        get { return hp; }
        set
        {
            bool newTenth = Math.Floor(value / 10f) != Math.Floor(hp / 10f);
            hp = value;
            if (newTenth) { Debug.Log("[hpbar] currentHp " + Math.Round(value)); }
        }
    }
}
