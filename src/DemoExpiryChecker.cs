using System;
using UnityEngine;

// A simple script that should be attached to a demo game object.
// When expiry is enabled and the supplied expiry date has passed, it sends a
// "DemoExpired" message to the scripts on its game object.
public class DemoExpiryChecker : MonoBehaviour
{
    public bool expires;
    private bool expired;
	private DateTime expiraryDate;
    public int expiraryYear = 1969;
    public int expiraryMonth = 12;
    public int expiraryDay = 31;

	void Awake()
    {
		// Throws if the year, month and day fields do not form a valid date, for example month 13.
		expiraryDate = new DateTime (expiraryYear, expiraryMonth, expiraryDay);
		// The date is midnight local time, so the demo counts as expired from the start of that
		// day.
		expired = expiraryDate < DateTime.Now;

        if (expires && expired)
        {
            SendMessage("DemoExpired", SendMessageOptions.DontRequireReceiver);
        }
    }
}
