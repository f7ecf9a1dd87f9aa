/// <summary>
/// Callback type with no parameters and no return value, so it passes no data to handlers.
/// </summary>
public delegate void OnGUIDelegate();
