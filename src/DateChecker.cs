/*
 * Measures one span twice, as wall-clock milliseconds and as Unity Time.time seconds, and
 * getDifference returns the absolute gap in seconds. The result is meaningful only after init and
 * then stop. A wall span of 60.5 s against 60.0 s of game time gives 0.5.
 */
using UnityEngine;
using System; 

public class DateChecker
{
    private long _dateTimeStart;
    private long _dateTimeEnd;
    private float _appTimeStart;
    private float _appTimeEnd;

    public DateChecker()
    {
    }
	
    public void init()
    {
        _dateTimeStart = DateTime.Now.Ticks/TimeSpan.TicksPerMillisecond;
        _appTimeStart = Time.time;
        _dateTimeEnd = 0;
        _appTimeEnd = 0;

        Debug.Log("date init "+_dateTimeStart);
    }

    public void stop()
    {
        _dateTimeEnd = DateTime.Now.Ticks/TimeSpan.TicksPerMillisecond;
        _appTimeEnd = Time.time;
        Debug.Log("date stop "+_dateTimeEnd);
    }

    public float getDifference()
    {
        float dateElapsed = (_dateTimeEnd-_dateTimeStart)/1000.0f;
        Debug.Log("elapsed : "+dateElapsed);

        float appElapsed = _appTimeEnd-_appTimeStart;
        
        return Mathf.Abs(dateElapsed-appElapsed);
    }
}
