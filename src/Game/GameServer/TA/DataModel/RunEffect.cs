using System.Collections.Generic;
using P31RestKit;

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
