/*
 * Formats a millisecond count as zero-padded hours:minutes:seconds, with "00:00:00" for zero or
 * negative input. The steps match TextTimeUtil.TransTime, so 3725000 gives "01:02:05".
 */
using UnityEngine;

public class TimeUtil {

	public static string  TransTime(long time){
		string ss = "00:00:00";
		if (time > 0) {
			float floatTime = (float)time;
			int secTime = (int)(floatTime / 1000);
			int hTime = 0;
			int mTime = 0;
			int dTime = 0;
			if (secTime >= 60) {
				mTime = secTime / 60;
				dTime = secTime % 60;
			} else {
				dTime = secTime;
			}
			if (mTime >= 60) {
				hTime = mTime / 60;
				mTime = mTime % 60;
			}
			ss = TimeToStr (hTime) + ":" + TimeToStr (mTime) + ":" + TimeToStr (dTime);
		}
		return ss;
}

	private static string TimeToStr(int time){
		if (time > 9)
				return time.ToString ();
		else
				return "0" + time.ToString ();

}
}
