/// <summary>
/// Callbacks for a timer's finish and for each interval, both receiving a ParamTable.
/// </summary>
public delegate void OnTimeFinishCallBack(ParamTable pt);
public delegate void OnTimeIntervalCallBack(ParamTable pt);
