/*
 * Shares one list of Effect entries, each a key, value and two timings.
 */
using System.Collections.Generic;

public class RunEffect : Singleton<RunEffect>
{
    public List<Effect> mEffect;
}

public class Effect
{
    public string key;
    public float value;
    public float triggerTime;
    public float keepTime;
}
