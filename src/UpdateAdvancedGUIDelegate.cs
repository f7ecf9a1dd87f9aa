/// <summary>
/// Parameterless callback type returning void, so callers get no result back from handlers.
/// </summary>
public delegate void UpdateAdvancedGUIDelegate();
