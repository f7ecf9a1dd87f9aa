/// <summary>
/// Parameterless void callback type; combined methods run in the order they were added.
/// </summary>
public delegate void CheckMoveDelegate();
