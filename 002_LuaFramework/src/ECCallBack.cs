/// <summary>
/// Callback registered with EC.AddCallBack; EC.call passes its parameter and returns the result.
/// </summary>
public delegate object ECCallBack(object param);
