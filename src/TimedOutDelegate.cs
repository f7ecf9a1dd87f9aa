/// <summary>
/// Callback type that takes no parameters and returns void; handlers receive no data.
/// </summary>
public delegate void TimedOutDelegate();
